/*
 * Runs one production slot that the player can collect from on a timer. Init fills the title, icon
 * and description, and enables the Get button only when no collection time is stored. OnClickGet
 * adds an item to the inventory, stores the current time under the slot's PlayerPrefs key and
 * disables the button. While the button is disabled, Update reads that stored time each frame and
 * shows a countdown until the period from GetProduceTimeMin runs out, then re-enables the button.
 * Init must run first, because isInited gates Update.
 */
using UnityEngine;

public class ProductItem : MonoBehaviour {

    public ItemID itemID;   // ItemID.None means the rare item.

    public UILabel title;
    public UISprite icon;
    public UILabel descript;

    public UIButton upgradeButton;
    public UILabel updgrade;

    public UILabel get;
    public UIButton getButton;

    /// <summary>
    /// Set only by Init. Until then Update does nothing, so the label and button keep their scene
    /// values.
    /// </summary>
    bool isInited = false;
    int level = 1;

	// Update is called once per frame
	void Update () {
        if (isInited)
        {
            if (!getButton.isEnabled)
            {
                // The rare item (ItemID.None) shares one "RareItem" key, and every other item is
                // keyed by its enum name. Init and OnClickGet must use the same keys.
                string date = PlayerPrefs.GetString("RareItem");
                if (itemID != ItemID.None)
                    date = PlayerPrefs.GetString(itemID.ToString());

                // The period is passed in seconds, so the rare item's 1440 minutes become 86400. A
                // positive remainder keeps the button disabled and rewrites the countdown every
                // frame. Zero or less re-enables the button, after which this branch stops
                // running.
                int remainSec = Util.GetRemainSec24(date, GetProduceTimeMin() * 60);
                if (remainSec > 0)
                {
                    get.text = Util.GetDiffTime24(date, GetProduceTimeMin() * 60);
                }
                else
                {
                    getButton.isEnabled = true;
                    get.text = Locale.Text("Get");
                }
            }
        }
	}

    public void Init()
    {
        if (itemID == ItemID.None)
        {
            string date = PlayerPrefs.GetString("RareItem");
            // An empty value, as for a slot never collected, leaves the button enabled, so the
            // first collection needs no wait.
            if (date == string.Empty)
            {
                getButton.isEnabled = true;                
            }
            else
            {
                getButton.isEnabled = false;                
            }
            title.text = string.Format("{0} {1}(lv {2})", Locale.Text("Rare Item"), Locale.Text("Produce"), level);
            icon.spriteName = "Metal Case_03";
            descript.text = string.Format(Locale.Text("It will be produced every day."), GetProduceTimeMin());
        }
        else
        {
            string date = PlayerPrefs.GetString(itemID.ToString());
            if (date == string.Empty)
            {
                getButton.isEnabled = true;
            }
            else
            {
                getButton.isEnabled = false;
            }
            ItemInfo item = Singleton<ItemData>.Instance.GetItem(itemID);
            title.text = string.Format("{0} {1}(lv {2})", item.GetItemName(), Locale.Text("Produce"), level);
            icon.spriteName = item.sprite;
            descript.text = string.Format(Locale.Text("It will be produced every {0} minutes."), GetProduceTimeMin());
        }
        // Both branches reset this label. If the button starts disabled, Update replaces the label
        // with the countdown on its next frame.
        get.text = Locale.Text("Get");
        
        isInited = true;
    }

    public void OnClickUpgrade()
    {
    }

    public void OnClickGet()
    {
        if (itemID == ItemID.None)
        {
            // A new rare item is drawn on each click. If the inventory cannot take it, nothing is
            // stored and the timer does not start.
            ItemInfo item = Singleton<ItemData>.Instance.GetRandomRareItem();
            if (SingletonMono<Inventory>.Instance.CheckCanAdd(item) == true)
            {
                // The timestamp is written only after the space check passes, so a refused
                // collection can be retried at once.
                PlayerPrefs.SetString("RareItem", Util.Now24());
                SingletonMono<Inventory>.Instance.AddItem(item.Clone());
                SingletonMono<GameTooltip>.Instance.Show(GameTooltipType.GetItem, Locale.Text("You got the item."));
                getButton.isEnabled = false;
            }
            else
            {
                SingletonMono<GameTooltip>.Instance.Show(GameTooltipType.GetItem, Locale.Text("Inventory is full. You have to make\r\nan empty slot on your inventory."));
            }
        }
        else
        {
            ItemInfo item = Singleton<ItemData>.Instance.GetItem(itemID);
            if (SingletonMono<Inventory>.Instance.CheckCanAdd(item) == true)
            {
                PlayerPrefs.SetString(itemID.ToString(), Util.Now24());
                SingletonMono<Inventory>.Instance.AddItem(item.Clone());
                SingletonMono<GameTooltip>.Instance.Show(GameTooltipType.GetItem, Locale.Text("You got the item."));
                getButton.isEnabled = false;
            }
            else
            {
                SingletonMono<GameTooltip>.Instance.Show(GameTooltipType.GetItem, Locale.Text("Inventory is full. You have to make\r\nan empty slot on your inventory."));
            }
        }
    }

    void OnClosePopup()
    {
        ConfirmPopup.closePopupEvent -= new CloseEventHandler(OnClosePopup);
    }

    int GetProduceTimeMin()
    {
        // The base period is 60 minutes. The rare item gets 60 × 24 = 1440, Substance1 and
        // Reagent1 get 120, and every other item keeps 60.
        int produceTimeMin = 60;
        if (itemID == ItemID.None)
        {
            produceTimeMin *= 24;
        }
        else if (itemID == ItemID.Substance1 || itemID == ItemID.Reagent1)
            produceTimeMin *= 2;

        return produceTimeMin;
    }
}

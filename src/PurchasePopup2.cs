/*
 * Drives one jewel-payment confirmation that many different screens share. ShowPopup pauses
 * battle, stores the calling object, works out the jewel price and prompt from the caller's type,
 * and opens the panel. OnClickPurchase branches on the same stored caller: it spends jewels and
 * runs that caller's follow-up action, or sends the player to the Purchase3 popup when jewels fall
 * short. OnClickClose restores the UI camera mask and unpauses battle (except for a PopupUpgrade
 * caller), closes the panel and raises closePopupEvent. ShowPopup has to run first, because
 * caller, needAmount, heartAmount and needToConsumeGold are set only there.
 */
using UnityEngine;

public class PurchasePopup2 : MonoBehaviour
{
    public static event CloseEventHandler closePopupEvent;

    /// <summary>
    /// Declared as UnityEngine.Object so that components of unrelated types can share the popup;
    /// the type checks pick the branch.
    /// </summary>
    Object caller;
    public UILabel title;
    public UILabel content;

    public UISprite assetType;
    public UILabel amount;

    int needAmount;
    int heartAmount;

    /// <summary>
    /// Set only for an UpgradeButton caller. It holds the whole gold balance at the moment the
    /// popup opened.
    /// </summary>
    int needToConsumeGold;

    // Use this for initialization
    void Start()
    {
    }

    void Update()
    {
    }

    public void OnClickPurchase()
    {
        // A UnitItem caller is handled before this method's jewel check: the popup closes first,
        // then the unit's own DoPurchase runs.
        if (caller is UnitItem)
        {
            OnClickClose();
            GetUnitItem().DoPurchase();
        }
        else if (Singleton<DataManager>.Instance.IsConsumeableAsset(AssetType.Jewel, needAmount) == true)
        {
            Singleton<DataManager>.Instance.ConsumeAsset(AssetType.Jewel, needAmount);
            if (caller is CharacterButton)
            {
                GetCharacterButton().SetOpen();
            }
            else if (caller is UpgradeButton)
            {
                // Both the jewels and the gold held at ShowPopup time are spent. With 200 gold
                // held, those 200 are consumed here and the jewels cover the rest.
                Singleton<DataManager>.Instance.ConsumeAsset(AssetType.Gold, needToConsumeGold);
                GetUpgradeButton().OnClickUpgrade(true);
            }
            else if (caller is SkillItemButton)
            {
                GetSkillItem().DoPurchase();
            }
            else if (caller is PopupUpgrade)
            {
                SingletonMono<PopupUpgrade>.Instance.DoPurchase();
            }
            else if (caller is PopupSynthesis)
            {
                SingletonMono<PopupSynthesis>.Instance.DoPurchase();
            }
            else if (caller is Inventory)
            {
                SingletonMono<Inventory>.Instance.DoExpand();
            }
            else if (caller is RuneInventory)
            {
                SingletonMono<RuneInventory>.Instance.DoExpand();
            }
            else if (caller == null || caller is GameOverPopup)
            {
                Singleton<DataManager>.Instance.IncreaseAsset(AssetType.Heart, heartAmount, AssetGainReason.ChangeInStore);
            }
            OnClickClose();
        }
        else
        {
            // This panel closes before Purchase3 opens. A GameOverPopup caller loses focus in
            // between.
            OnClickClose();
            if (caller is GameOverPopup)
            {
                GetGameOverPopup().SetFocus(false);
            }
            SingletonMono<UIManager>.Instance.ShowPopup(PopupType.Purchase3, null);
        }
    }

    public void OnClickClose()
    {
        // For a PopupUpgrade caller the camera mask and battle pause are left as they are. Every
        // other caller gets the UI mask back and battle unpaused.
        if (caller is PopupUpgrade)
        {
        }
        else
        {
            SingletonMono<UIManager>.Instance.SetUICameraEventMask(LayerType.UI);
            SingletonMono<GameManager>.Instance.SetPausePlayBattle(false);
        }
        // The panel is looked up by its absolute hierarchy path, so moving or renaming it in the
        // scene breaks both opening and closing.
        GameObject popupPurchase2 = GameObject.Find("/UI Root/Popup/PopupPurchase2/Popup");
        SingletonMono<UIManager>.Instance.PopupAnimation(popupPurchase2, PopupAnimationType.Close);
        if (closePopupEvent != null)
        {
            closePopupEvent.Invoke();
        }
    }

    public void ShowPopup(Object caller)
    {
        // Battle pauses on open. OnClickClose unpauses it, except for PopupUpgrade callers.
        SingletonMono<GameManager>.Instance.SetPausePlayBattle(true);
        this.caller = caller;
        
        if (caller is CharacterButton)
        {
            needAmount = GetCharacterButton().GetNeedAmount();
            content.text = Locale.Text("Do you want to buy the slot?");
        }
        else if (caller is UpgradeButton)
        {
            // Missing gold. For example, needing 500 while holding 200 gives 300, which is
            // converted to a jewel price.
            int needGold = GetUpgradeButton().GetNeedAmount() - Singleton<DataManager>.Instance.GetAsset(AssetType.Gold);
            needAmount = DataManager.GetJewelAmountByAsset(AssetType.Gold, needGold);
            // The shown text uses the gold shortfall, not the jewel price.
            content.text = string.Format(Locale.Text("Do you want to buy the {0} gold?"), needGold);

            needToConsumeGold = Singleton<DataManager>.Instance.GetAsset(AssetType.Gold);
        }
        else if (caller is UnitItem)
        {
            needAmount = GetUnitItem().GetNeedAmount();
            content.text = Locale.Text("Do you want to buy the character?");
        }
        else if (caller is SkillItemButton)
        {
            needAmount = GetSkillItem().GetNeedAmount();
            content.text = Locale.Text("Do you want to upgrade the skill?");
        }
        else if (caller is PopupUpgrade)
        {
            needAmount = SingletonMono<PopupUpgrade>.Instance.jewelAmountForBuy;
            content.text = Locale.Text("You have not enough items for the item upgrade.\r\nDo you want to buy them?");
        }
        else if (caller is PopupSynthesis)
        {
            needAmount = SingletonMono<PopupSynthesis>.Instance.jewelAmountForBuy;
            content.text = Locale.Text("You have not enough items for the item upgrade.\r\nDo you want to buy them?");
        }
        else if (caller is Inventory)
        {
            needAmount = SingletonMono<Inventory>.Instance.GetJewelAmountForSlotExpand();
            content.text = Locale.Text("Do you want to expand your inventory?");
        }
        else if (caller is RuneInventory)
        {
            needAmount = SingletonMono<RuneInventory>.Instance.GetJewelAmountForSlotExpand();
            content.text = Locale.Text("Do you want to expand your rune slot?");
        }
        else if (caller == null || caller is GameOverPopup)
        {
            heartAmount = 1;
            needAmount = DataManager.GetJewelAmountByAsset(AssetType.Heart, heartAmount);
            content.text = Locale.Text("Do you want to buy the 1 heart?");
        }
        // Every branch prices in jewels, so the icon is fixed.
        assetType.spriteName = "jewel";
        amount.text = needAmount.ToString();
        
        GameObject popupPurchase2 = GameObject.Find("/UI Root/Popup/PopupPurchase2/Popup");
        SingletonMono<UIManager>.Instance.PopupAnimation(popupPurchase2, PopupAnimationType.Open, 0.05f);
    }

    CharacterButton GetCharacterButton()
    {
        // These helpers cast without checking. Each is called only after the matching type test.
        return ((CharacterButton)caller);
    }

    UpgradeButton GetUpgradeButton()
    {
        return ((UpgradeButton)caller);
    }

    GameOverPopup GetGameOverPopup()
    {
        return ((GameOverPopup)caller);
    }

    UnitItem GetUnitItem()
    {
        return ((UnitItem)caller);
    }

    SkillItemButton GetSkillItem()
    {
        return ((SkillItemButton)caller);
    }
}

/*
 * Sells two kinds of random item box. Init fills the texts, showing a jewel price for the Epic box
 * and a fixed price label for the other kind. OnPurchase draws the item first, then checks
 * inventory space. The Epic box pays jewels and adds the item directly. The other box passes the
 * drawn item to UIAPManager.DoPurchase under the product id itembox1.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomBoxItem : MonoBehaviour
{
    public RandomBoxItemType itemType;
    public UILabel title;
    public UILabel content;
    public UILabel amount;

    public void Init()
    {
        if (itemType == RandomBoxItemType.Epic)
        {
            title.text = Locale.Text("Epic Item Random Box");
            content.text = Locale.Text("You can get an epic item by random.");
            amount.text = string.Format("{0:n0}", DataManager.epicRandomItemNeedJewel);
        }
        else
        {
            title.text = Locale.Text("Legend~Artifact Item Random Box");
            content.text = Locale.Text("You can get a legend item or an artifact item by random.");
            amount.text = Locale.Text("3.49$");
        }
    }

    public void OnViewInfo()
    {
        if (itemType == RandomBoxItemType.Epic)
        {
            SingletonMono<PopupEpicRandomBox>.Instance.Show();
        }
        else
        {
            SingletonMono<PopupLegendRandomBox>.Instance.Show();
        }
    }

    public void OnPurchase()
    {
        ItemInfo item = null;
        if (itemType == RandomBoxItemType.Epic)
        {
            List<ItemInfo> list = Singleton<ItemData>.Instance.GetItemList(ItemType.Equipment, ItemQuality.Epic);
            // The int overload of Random.Range excludes its upper bound, so each index from 0 to
            // Count-1 is equally likely.
            item = list[Random.Range(0, list.Count)].Clone();
        }
        else
        {
            // The float overload includes both ends. Values up to 0.05 (about 5%) pick Artifact;
            // for example, 0.03 gives Artifact while 0.4 stays Legend.
            float rnd = Random.Range(0f, 1f);
            ItemQuality quality = ItemQuality.Legend;
            if (rnd <= 0.05f)
            {
                quality = ItemQuality.Artifact;
            }
            List<ItemInfo> list = Singleton<ItemData>.Instance.GetItemList(ItemType.Equipment, quality);
            item = list[Random.Range(0, list.Count)].Clone();
        }
        // A full inventory stops the purchase before any jewels are spent or the store purchase
        // starts.
        if (SingletonMono<Inventory>.Instance.CheckCanAdd(item))
        {
            if (itemType == RandomBoxItemType.Epic)
            {
                if (Singleton<DataManager>.Instance.IsConsumeableAsset(AssetType.Jewel, DataManager.epicRandomItemNeedJewel) == true)
                {
                    Singleton<DataManager>.Instance.ConsumeAsset(AssetType.Jewel, DataManager.epicRandomItemNeedJewel);
                    SingletonMono<Inventory>.Instance.AddItem(item);
                    SingletonMono<GameTooltip>.Instance.Show(GameTooltipType.GetItem, Locale.Text("You got the item."));
                }
                else
                {
                    SingletonMono<UIManager>.Instance.ShowConfirmPopup(ConfirmPopupType.NotEnoughRuby);
                }
            }
            else
            {
                SingletonMono<UIAPManager>.Instance.DoPurchase("itembox1", item);
            }
        }
        else
        {
            SingletonMono<GameTooltip>.Instance.Show(GameTooltipType.GetItem, Locale.Text("Inventory is full. You have to make\r\nan empty slot on your inventory."));
        }
    }
}

/*
 * Show stores the item and fills in its name, base chance and needed materials. OnClickUpgrade
 * refuses an item at max level. Otherwise it upgrades at once or, when materials are missing, sets
 * jewelAmountForBuy and opens the Purchase2 popup with itself. Upgrade consumes material and
 * essence, rolls once, and shows the same item again whatever the outcome.
 */
using UnityEngine;

/// <summary>
/// Upgrades an item with materials; those that are short are bought with jewels through
/// PurchasePopup2.
/// </summary>
public class PopupUpgrade : SingletonMono<PopupUpgrade>
{
    public UILabel itemName;
    public UILabel chance;
    public UILabel need;

    public int jewelAmountForBuy;

    ItemInfo item;

    public void Show(ItemInfo item)
    {
        this.item = item;
        itemName.text = $"{item.GetItemNameBBCode()} {item.GetCountText()}";
        // F0 shows a whole percent, while the roll in Upgrade uses the unrounded value.
        chance.text = $"{item.GetBaseUpgradeSuccessPercentage():F0}%";
        need.text = string.Format("{0} x{1}, {2} x{3}",
            Singleton<ItemData>.Instance.GetItem(item.GetNeedMaterialItemID()).GetItemName(), item.GetNeedMaterialCount(),
            Singleton<ItemData>.Instance.GetItem(item.GetNeedEssenceItemID()).GetItemName(), item.GetNeedEssenceCount());
        SingletonMono<UIManager>.Instance.PopupAnimation(transform.Find("Popup").gameObject, PopupAnimationType.Open);
    }

    public void OnClickUpgrade()
    {
        if (!item.CanUpgrade())
        {
            SingletonMono<GameTooltip>.Instance.Show(GameTooltipType.GetItem, Locale.Text("The item is at its max level."));
            return;
        }

        Inventory inventory = SingletonMono<Inventory>.Instance;
        // Needing 3 material while holding 1, and 2 essence while holding 5, gives 2 + 0 = 2
        // short, so the price is 10 jewels.
        int shortCount = inventory.GetShortCount(item.GetNeedMaterialItemID(), item.GetNeedMaterialCount())
            + inventory.GetShortCount(item.GetNeedEssenceItemID(), item.GetNeedEssenceCount());
        if (shortCount > 0)
        {
            jewelAmountForBuy = shortCount * DataManager.jewelPerMaterial;
            SingletonMono<UIManager>.Instance.ShowPopup(PopupType.Purchase2, this);
        }
        else
        {
            Upgrade();
        }
    }

    /// <summary>
    /// The short materials are paid for: the upgrade goes on with what the inventory holds.
    /// </summary>
    public void DoPurchase()
    {
        Upgrade();
    }

    void Upgrade()
    {
        SingletonMono<Inventory>.Instance.ConsumeItem(item.GetNeedMaterialItemID(), item.GetNeedMaterialCount());
        SingletonMono<Inventory>.Instance.ConsumeItem(item.GetNeedEssenceItemID(), item.GetNeedEssenceCount());
        if (Random.Range(0f, 100f) < item.GetBaseUpgradeSuccessPercentage())
        {
            // This acts on the shown item itself; nothing is added to or removed from the
            // inventory here.
            item.DoUpgrade();
            SingletonMono<GameTooltip>.Instance.Show(GameTooltipType.GetItem, Locale.Text("Upgrade succeeded."));
        }
        else
        {
            SingletonMono<GameTooltip>.Instance.Show(GameTooltipType.GetItem, Locale.Text("Upgrade failed."));
        }

        // Runs after both outcomes, so the labels show the item's current values.
        Show(item);
    }
}

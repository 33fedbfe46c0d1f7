/*
 * Show stores the item and fills the labels. A click either synthesises at once or, when materials
 * are short, prices them and hands itself to the Purchase2 popup. Synthesis consumes reagent and
 * substance, rolls against the success percentage, and shows the new item or the old one again.
 */
using UnityEngine;

/// <summary>
/// Synthesises an item into its upper item with materials; those that are short are bought with
/// jewels through PurchasePopup2.
/// </summary>
public class PopupSynthesis : SingletonMono<PopupSynthesis>
{
    public UILabel itemName;
    public UILabel chance;
    public UILabel need;

    /// <summary>
    /// Set only when materials are short, at 5 jewels per missing unit: 2 reagent and 1 substance
    /// short gives 15.
    /// </summary>
    public int jewelAmountForBuy;

    /// <summary>
    /// Show must run before the click handlers, which read this field.
    /// </summary>
    ItemInfo item;

    public void Show(ItemInfo item)
    {
        this.item = item;
        itemName.text = $"{item.GetItemNameBBCode()} {item.GetCountText()}";
        chance.text = string.Empty;
        need.text = string.Empty;
        // For an item with no upper item, chance and need stay empty.
        if (item.CanSynthesis())
        {
            chance.text = $"{GetSuccessPercentage():F1}%";
            need.text = string.Format("{0} x{1}, {2} x{3}",
                Singleton<ItemData>.Instance.GetItem(item.GetNeedReagentItemID()).GetItemName(), item.GetNeedReagentCount(),
                Singleton<ItemData>.Instance.GetItem(item.GetNeedSubstanceItemID()).GetItemName(), item.GetNeedSubstanceCount());
        }

        SingletonMono<UIManager>.Instance.PopupAnimation(transform.Find("Popup").gameObject, PopupAnimationType.Open);
    }

    float GetSuccessPercentage()
    {
        return item.GetBaseSynthesisSuccessPercentage() + item.GetSynthesisSuccessPercentageByLevel();
    }

    public void OnClickSynthesis()
    {
        if (!item.CanSynthesis())
        {
            SingletonMono<GameTooltip>.Instance.Show(GameTooltipType.GetItem, Locale.Text("This item has no upper item."));
            return;
        }

        Inventory inventory = SingletonMono<Inventory>.Instance;
        // Each shortfall is floored at zero, so a surplus of one material does not offset a lack
        // of the other.
        int shortCount = inventory.GetShortCount(item.GetNeedReagentItemID(), item.GetNeedReagentCount())
            + inventory.GetShortCount(item.GetNeedSubstanceItemID(), item.GetNeedSubstanceCount());
        if (shortCount > 0)
        {
            jewelAmountForBuy = shortCount * DataManager.jewelPerMaterial;
            SingletonMono<UIManager>.Instance.ShowPopup(PopupType.Purchase2, this);
        }
        else
        {
            Synthesis();
        }
    }

    /// <summary>
    /// The short materials are paid for: the synthesis goes on with what the inventory holds.
    /// </summary>
    public void DoPurchase()
    {
        Synthesis();
    }

    void Synthesis()
    {
        // ConsumeItem's remainder is not used: bought units are never added, and the stacks are
        // drained as far as they go.
        SingletonMono<Inventory>.Instance.ConsumeItem(item.GetNeedReagentItemID(), item.GetNeedReagentCount());
        SingletonMono<Inventory>.Instance.ConsumeItem(item.GetNeedSubstanceItemID(), item.GetNeedSubstanceCount());
        if (Random.Range(0f, 100f) < GetSuccessPercentage())
        {
            // Cloning keeps ItemData's own instance out of the inventory. RemoveItem raises the
            // old item's removeItemEvent, which Inventory uses to drop it from its list.
            ItemInfo upperItem = item.GetUpperItem().Clone();
            item.RemoveItem();
            SingletonMono<Inventory>.Instance.AddItem(upperItem);
            SingletonMono<GameTooltip>.Instance.Show(GameTooltipType.GetItem, Locale.Text("Synthesis succeeded."));
            Show(upperItem);
        }
        else
        {
            SingletonMono<GameTooltip>.Instance.Show(GameTooltipType.GetItem, Locale.Text("Synthesis failed."));
            Show(item);
        }
    }
}

using UnityEngine;

public class ItemTooltip : SingletonMono<ItemTooltip>
{
    public UILabel itemName;
    public UILabel count;
    public UILabel tooltip;
    public UILabel nextTooltip;

    /// <summary>
    /// Shows the item at position; the two ints are the caller's slot and panel depth.
    /// </summary>
    public void ShowTooltip(Vector3 position, ItemInfo item, Object caller, int slot, int depth)
    {
        transform.position = position;
        itemName.text = item.GetItemNameBBCode();
        count.text = item.GetCountText();
        tooltip.text = item.GetTooltip();
        nextTooltip.text = item.GetTooltip(true);
    }
}

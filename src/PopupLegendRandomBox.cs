/*
 * Lists Legend equipment followed by Artifact equipment in the box's rows.
 */
using System.Collections.Generic;

public class PopupLegendRandomBox : PopupRandomBox
{
    public void Show()
    {
        List<ItemInfo> items = Singleton<ItemData>.Instance.GetItemList(ItemType.Equipment, ItemQuality.Legend);
        // GetItemList returns a new list, so appending leaves ItemData's table unchanged.
        items.AddRange(Singleton<ItemData>.Instance.GetItemList(ItemType.Equipment, ItemQuality.Artifact));
        Show(items);
    }
}

/// <summary>
/// Lists the Epic equipment from ItemData in the box's rows and opens the box.
/// </summary>
public class PopupEpicRandomBox : PopupRandomBox
{
    public void Show()
    {
        Show(Singleton<ItemData>.Instance.GetItemList(ItemType.Equipment, ItemQuality.Epic));
    }
}

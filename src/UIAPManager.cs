/// <summary>
/// In-app purchases: the store is asked, and a paid item goes to the inventory.
/// </summary>
public class UIAPManager : SingletonMono<UIAPManager>
{
    public void DoPurchase(string productId, ItemInfo item)
    {
        if (AppStore.Purchase(productId))
        {
            SingletonMono<Inventory>.Instance.AddItem(item);
            SingletonMono<GameTooltip>.Instance.Show(GameTooltipType.GetItem, Locale.Text("You got the item."));
        }
        else
        {
            SingletonMono<GameTooltip>.Instance.Show(GameTooltipType.GetItem, Locale.Text("The purchase failed."));
        }
    }
}

/// <summary>
/// Writes slotCount to its label every frame. Expanding goes through the Purchase2 popup at a price
/// of 100 jewels, and each DoExpand adds one slot.
/// </summary>
public class RuneInventory : SingletonMono<RuneInventory>
{
    public UILabel slot;

    public int slotCount = 4;

    void Update()
    {
        slot.text = slotCount.ToString();
    }

    public void OnClickExpand()
    {
        SingletonMono<UIManager>.Instance.ShowPopup(PopupType.Purchase2, this);
    }

    public int GetJewelAmountForSlotExpand()
    {
        return 100;
    }

    public void DoExpand()
    {
        slotCount += 1;
    }
}

/*
 * Sells a copy of one unit for jewels. OnClick opens PurchasePopup2 with this item as the caller.
 * DoPurchase checks and takes needJewel itself, or opens PurchasePopup3 when jewels are short.
 */
using UnityEngine;

/// <summary>
/// A unit for sale; it takes its own jewels once PurchasePopup2 is confirmed.
/// </summary>
public class UnitItem : MonoBehaviour
{
    public CharacterData unit = new CharacterData();
    public int needJewel = 200;

    public void OnClick()
    {
        SingletonMono<UIManager>.Instance.ShowPopup(PopupType.Purchase2, this);
    }

    public int GetNeedAmount()
    {
        return needJewel;
    }

    public void DoPurchase()
    {
        if (Singleton<DataManager>.Instance.IsConsumeableAsset(AssetType.Jewel, needJewel))
        {
            Singleton<DataManager>.Instance.ConsumeAsset(AssetType.Jewel, needJewel);
            // A new CharacterData copies the type, class and power, so the stored unit is not the
            // template itself.
            Singleton<DataManager>.Instance.userData.units.Add(new CharacterData { unitType = unit.unitType, unitClass = unit.unitClass, power = unit.power });
            SingletonMono<GameTooltip>.Instance.Show(GameTooltipType.GetItem, Locale.Text("You got the character."));
        }
        else
        {
            SingletonMono<UIManager>.Instance.ShowPopup(PopupType.Purchase3, null);
        }
    }
}

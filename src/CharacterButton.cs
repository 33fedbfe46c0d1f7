/*
 * A slot stays closed until SetOpen marks it open and relabels it. Clicking a closed slot hands
 * the button itself to UIManager's Purchase2 popup, and GetNeedAmount gives the price, needJewel,
 * which is 100 unless changed.
 */
using UnityEngine;

/// <summary>
/// A character slot, opened for jewels.
/// </summary>
public class CharacterButton : MonoBehaviour
{
    public UILabel label;

    public bool isOpen;
    public int needJewel = 100;

    public void OnClick()
    {
        if (!isOpen)
        {
            SingletonMono<UIManager>.Instance.ShowPopup(PopupType.Purchase2, this);
        }
    }

    public int GetNeedAmount()
    {
        return needJewel;
    }

    public void SetOpen()
    {
        isOpen = true;
        label.text = Locale.Text("Open");
    }
}

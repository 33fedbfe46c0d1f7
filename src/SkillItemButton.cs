/*
 * OnClick hands this button to UIManager as the caller of PurchasePopup2. DoPurchase takes no
 * jewels itself; it only raises the level and relabels.
 */
using UnityEngine;

/// <summary>
/// A skill, levelled up for jewels through PurchasePopup2.
/// </summary>
public class SkillItemButton : MonoBehaviour
{
    const int jewelPerLevel = 10;

    public UILabel label;

    public int level = 1;

    public void OnClick()
    {
        SingletonMono<UIManager>.Instance.ShowPopup(PopupType.Purchase2, this);
    }

    public int GetNeedAmount()
    {
        // The price is linear: level 3 costs 3 × 10 = 30.
        return level * jewelPerLevel;
    }

    public void DoPurchase()
    {
        level++;
        label.text = string.Format("{0} {1}", Locale.Text("lv"), level);
    }
}

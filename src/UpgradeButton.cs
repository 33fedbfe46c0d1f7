using UnityEngine;

/// <summary>
/// Levels up for gold; gold that is short is bought with jewels through PurchasePopup2.
/// </summary>
public class UpgradeButton : MonoBehaviour
{
    const int goldPerLevel = 500;

    public UILabel label;

    public int level = 1;

    public int GetNeedAmount()
    {
        return level * goldPerLevel;
    }

    /// <summary>
    /// purchased: PurchasePopup2 has already taken the price.
    /// </summary>
    public void OnClickUpgrade(bool purchased)
    {
        if (!purchased)
        {
            if (!Singleton<DataManager>.Instance.IsConsumeableAsset(AssetType.Gold, GetNeedAmount()))
            {
                SingletonMono<UIManager>.Instance.ShowPopup(PopupType.Purchase2, this);
                return;
            }

            Singleton<DataManager>.Instance.ConsumeAsset(AssetType.Gold, GetNeedAmount());
        }

        level++;
        label.text = string.Format("{0} {1}", Locale.Text("lv"), level);
    }
}

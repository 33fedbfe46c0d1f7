/*
 * Shows an item's icon and name in a list. A click opens ItemTooltip at the icon's position for
 * that item.
 */
using UnityEngine;

public class RandomItemInfo : MonoBehaviour
{
    public UISprite icon;
    public UILabel title;

    private ItemInfo item;

    public void SetData(ItemInfo item)
    {
        this.item = item;
        icon.spriteName = item.sprite;
        title.text = item.GetItemName();
    }

    void OnClick()
    {
        SingletonMono<ItemTooltip>.Instance.ShowTooltip(icon.transform.position, item, this,1,7);
    }
}

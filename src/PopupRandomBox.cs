using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A random box's popup: one RandomItemInfo row for each item the box can give.
/// </summary>
public class PopupRandomBox : MonoBehaviour
{
    protected void Show(List<ItemInfo> items)
    {
        GameObject popup = transform.Find("Popup").gameObject;
        RandomItemInfo[] rows = popup.transform.GetComponentsInChildren<RandomItemInfo>(true);
        for (int i = 0; i < rows.Length; i++)
        {
            rows[i].gameObject.SetActive(i < items.Count);
            if (i < items.Count)
            {
                rows[i].SetData(items[i]);
            }
        }

        SingletonMono<UIManager>.Instance.PopupAnimation(popup, PopupAnimationType.Open);
    }
}

/*
 * Drives the NGUI tree under "/UI Root". Each frame it copies gold, jewel and heart from
 * DataManager into the top labels. It switches menus and popups by showing or hiding objects found
 * by fixed paths. Purchase requests from buttons go to PurchasePopup2 or PurchasePopup3, and
 * popups open and close through PopupAnimation.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIManager : SingletonMono<UIManager>
{
    public List<PvPItemButton> pvpItems = new List<PvPItemButton>();

    public UICamera uiCamera;

    public UILabel gold;
    public UILabel jewel;
    public UILabel heart;

    public UILabel opponent;

    void Update()
    {
        gold.text = Singleton<DataManager>.Instance.GetAsset(AssetType.Gold).ToString();
        jewel.text = Singleton<DataManager>.Instance.GetAsset(AssetType.Jewel).ToString();
        heart.text = Singleton<DataManager>.Instance.GetAsset(AssetType.Heart).ToString();
    }

    public void SetPvPButtonsEnable()
    {
        foreach (PvPItemButton item in pvpItems)
        {
            item.SetEnable();
        }
    }

    public void SetPvPButtonsDisable()
    {
        foreach (PvPItemButton item in pvpItems)
        {
            item.SetDisable();
        }
    }

    public void ShowConfirmPopup(ConfirmPopupType type)
    {
        SingletonMono<ConfirmPopup>.Instance.Show(type);
    }

    /// <summary>
    /// Shows or hides the popup object; the delay is that of the opening tween.
    /// </summary>
    public void PopupAnimation(GameObject popup, PopupAnimationType type, float delay = 0)
    {
        // Only Open shows the object; Close hides it.
        popup.SetActive(type == PopupAnimationType.Open);
    }

    public void SetUICameraEventMask(LayerType layerType)
    {
        // Exactly one layer gets events: a layer value of 5 gives the mask 1 << 5 = 32.
        uiCamera.eventReceiverMask = 1 << (int)layerType;
    }

    public void ShowPopup(PopupType type, Object caller)
    {
        // Any type but Purchase2 opens PurchasePopup3, and the caller is dropped.
        if (type == PopupType.Purchase2)
        {
            SingletonMono<PurchasePopup2>.Instance.ShowPopup(caller);
        }
        else
        {
            SingletonMono<PurchasePopup3>.Instance.ShowPopup();
        }
    }

    public void AllPopupClose()
    {
        // Each child of the Popup root needs a child named "Popup", or Find gives null and
        // .gameObject throws.
        foreach (Transform popup in GameObject.Find("/UI Root/Popup").transform.children)
        {
            PopupAnimation(popup.Find("Popup").gameObject, PopupAnimationType.Close);
        }
    }

    /// <summary>
    /// Shows the menu and hides the others; the store's rows are filled as it shows.
    /// </summary>
    public void ShowMenu(GameMenu menu)
    {
        foreach (Transform child in GameObject.Find("/UI Root/Menu").transform.children)
        {
            // Each menu child must be named exactly as its GameMenu value; a child that matches
            // none stays hidden.
            child.gameObject.SetActive(child.name == menu.ToString());
        }

        if (menu == GameMenu.Store)
        {
            Transform store = GameObject.Find("/UI Root/Menu/Store").transform;
            // Init runs on every showing of the store, for the rows that are active under it.
            foreach (ProductItem item in store.GetComponentsInChildren<ProductItem>())
            {
                item.Init();
            }
            foreach (RandomBoxItem item in store.GetComponentsInChildren<RandomBoxItem>())
            {
                item.Init();
            }
        }
    }

    public void ShowPvPContainer(PvPItemButton button)
    {
        UserData opponentData = Singleton<DataManager>.Instance.opponentUserData;
        // Only the opponent's strongest units count, as many as this PvP type needs.
        int power = opponentData.GetBattlePower(Singleton<DataManager>.Instance.GetNeedPvPUnitCount(button.pvpType));

        opponent.text = string.Format("{0} ({1} {2})", opponentData.userName, Locale.Text("Power"), power);
        PopupAnimation(GameObject.Find("/UI Root/Popup/PopupPvP/Popup"), PopupAnimationType.Open);
    }
}

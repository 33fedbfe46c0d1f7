/*
 * Shows the not-enough-jewel prompt, which PurchasePopup2 opens when a payment falls short.
 * Closing animates the panel shut, raises closePopupEvent and then raises confirmPopupEvent with
 * false. Entering the shop raises confirmPopupEvent with true, closes every popup and opens the
 * store menu, without raising closePopupEvent.
 */
using UnityEngine;

public class PurchasePopup3 : MonoBehaviour
{
    public static event ConfirmEventHandler confirmPopupEvent;
    public static event CloseEventHandler closePopupEvent;

    public UILabel content;
    public UILabel storeButton;
    // Use this for initialization
    void Start()
    {
        // The texts are set once in Start, so ShowPopup reuses them on every opening.
        content.text = Locale.Text("You have not enough jewel.\r\nDo you want to get more?");
        storeButton.text = Locale.Text("Enter Shop");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowPopup()
    {
        GameObject popupPurchase3 = GameObject.Find("/UI Root/Popup/PopupPurchase3/Popup");
        SingletonMono<UIManager>.Instance.PopupAnimation(popupPurchase3, PopupAnimationType.Open, 0.05f);
    }

    public void OnClickClose()
    {
        GameObject popupPurchase3 = GameObject.Find("/UI Root/Popup/PopupPurchase3/Popup");
        SingletonMono<UIManager>.Instance.PopupAnimation(popupPurchase3, PopupAnimationType.Close);
        if (PurchasePopup3.closePopupEvent != null)
        {
            PurchasePopup3.closePopupEvent.Invoke();
        }
        if (PurchasePopup3.confirmPopupEvent != null)
        {
            PurchasePopup3.confirmPopupEvent.Invoke(false);
        }
    }

    public void OnClickStore()
    {
        GameObject popupPurchase3 = GameObject.Find("/UI Root/Popup/PopupPurchase3/Popup");
        SingletonMono<UIManager>.Instance.PopupAnimation(popupPurchase3, PopupAnimationType.Close);
        if (PurchasePopup3.confirmPopupEvent != null)
        {
            PurchasePopup3.confirmPopupEvent.Invoke(true);
        }
        // The confirm event fires before AllPopupClose and ShowMenu are called.
        SingletonMono<UIManager>.Instance.AllPopupClose();
        SingletonMono<UIManager>.Instance.ShowMenu(GameMenu.Store);
    }
}

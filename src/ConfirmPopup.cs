/*
 * Writes a message picked by ConfirmPopupType into the content label and opens the "Popup" child
 * through UIManager. Closing plays the close animation and then raises the static closePopupEvent
 * for any subscriber.
 */
using UnityEngine;

public class ConfirmPopup : MonoBehaviour
{
    public static event CloseEventHandler closePopupEvent;

    public UILabel content;

    public void Show(ConfirmPopupType type)
    {
        content.text = GetText(type);
        SingletonMono<UIManager>.Instance.PopupAnimation(transform.Find("Popup").gameObject, PopupAnimationType.Open);
    }

    public void OnClickClose()
    {
        SingletonMono<UIManager>.Instance.PopupAnimation(transform.Find("Popup").gameObject, PopupAnimationType.Close);
        // The null check skips raising when nothing is subscribed. The event is static, so a
        // handler is shared by every ConfirmPopup until it is removed.
        if (closePopupEvent != null)
        {
            closePopupEvent.Invoke();
        }
    }

    string GetText(ConfirmPopupType type)
    {
        switch (type)
        {
            case ConfirmPopupType.NotEnoughBattleDelay:
                return Locale.Text("You can battle again 10 minutes after your last PvP.");
            case ConfirmPopupType.NotEnoughBattlePower:
                return Locale.Text("Your battle power is not enough.");
            case ConfirmPopupType.NotEnoughUnitCount1:
                return Locale.Text("You need 5 units for PvP 5vs5.");
            case ConfirmPopupType.NotEnoughUnitCount2:
                return Locale.Text("You have not enough units for this PvP.");
            case ConfirmPopupType.NotEnoughHeart:
                return Locale.Text("You have not enough hearts.");
            case ConfirmPopupType.NotFoundOpponent:
                return Locale.Text("No opponent was found.");
            // Any type not listed above, NotEnoughRuby included, gets the jewel message.
            default:
                return Locale.Text("You have not enough jewel.");
        }
    }
}

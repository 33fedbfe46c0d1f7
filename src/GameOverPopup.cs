/*
 * SetFocus turns the retry and close buttons on or off together.
 */
using UnityEngine;

public class GameOverPopup : MonoBehaviour
{
    public UIButton retryButton;
    public UIButton closeButton;

    public void SetFocus(bool focus)
    {
        retryButton.isEnabled = focus;
        closeButton.isEnabled = focus;
    }
}

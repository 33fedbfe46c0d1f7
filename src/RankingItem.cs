/*
 * Fills one ranking row and opens that user's info popup on click, with the same 40-frame click
 * lock as the PvP log rows. The player's own row gets one highlight color, which takes precedence.
 * Other rows ranked 1 to 3 get a second color, but only in the global PVP3 list.
 */
using UnityEngine;

public class RankingItem : MonoBehaviour
{
    public UITexture portrait;
    public UILabel ranking;
    public UILabel userName;
    public UILabel rating;

    public UserRankingData userData;
    public UISprite frame;

    bool clicked = false;
    
    // Update is called once per frame
    void Update()
    {
        if (clicked == false)
            return;

        if (Time.frameCount % 40 == 0)
        {
            clicked = false;
        }
    }

    public void SetData(UserRankingData userData, PvPType pvpType, bool global = false)
    {
        this.userData = userData;
        ranking.text = userData.ranking.ToString();
        userName.text = userData.userName;
        rating.text = userData.rating.ToString();
        if (userData.userID == Singleton<DataManager>.Instance.userData.userID)
        {
            // Color takes components from 0 to 1, so each 0–255 value is divided by 255.
            frame.color = new Color(98f / 255, 255f / 255, 242f / 255);
        }
        else if (userData.ranking <= 3 && global && pvpType == PvPType.PVP3)
        {
            frame.color = new Color(1, 246f / 255, 120f / 255);
        }
    }

    public void SetPortrait(Texture2D texture)
    {
        portrait.mainTexture = texture;
    }
    
    public void OnClick()
    {
        if (!clicked)
        {
            clicked = true;
            SingletonMono<PopupUserInfo>.Instance.Show(userData.userID, 8);
        }
    }
}

/*
 * Fills one PvP history row from a PvPLogData record and opens that user's info popup on click. A
 * win shows W and +3, a loss shows L and -3. pvpType strings other than PVP3, PVP5 and PVP8 are
 * labeled Season Ladder. The portrait is requested from WWWManager with this row passed along, and
 * SetPortrait assigns the texture.
 */
using UnityEngine;

public class PvPLogItem : MonoBehaviour
{
    public UITexture portrait;
    public UILabel userName;
    public UILabel date;
    public UILabel winLose;
    public UILabel score;

    public PvPLogData data;

    bool clicked = false;
    
    // Update is called once per frame
    void Update()
    {
        if (clicked == false)
            return;

        // Blocks repeat clicks until a frame number divisible by 40. For example, a click on frame
        // 81 is released on frame 120.
        if (Time.frameCount % 40 == 0)
        {
            clicked = false;
        }
    }

    public void SetData(PvPLogData data)
    {
        this.data = data;
        userName.text = data.userName;
        if (data.result == true)
        {
            winLose.text = "W";
            score.text = "+3";
        }
        else
        {
            winLose.text = "L";
            score.text = "-3";
        }
        string text = "Season Ladder";
        switch (data.pvpType)
        {
            case "PVP3":
                text = "PvP 3vs3";
                break;
            case "PVP5":
                text = "PvP 5vs5";
                break;
            case "PVP8":
                text = "PvP 8vs8";
                break; 
        }
        date.text = string.Format("{0}({1})",text, data.date);
        SingletonMono<WWWManager>.Instance.GetImage(data.userPortrait, this);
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
            SingletonMono<PopupUserInfo>.Instance.Show(data.userID, 8);
        }
    }
}

// Stand-in for the NGUI widgets the game's scripts set.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = new Color(1, 1, 1);
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIButton : MonoBehaviour
{
    /// <summary>
    /// A plain field here; NGUI's isEnabled is a property that also switches the button's collider.
    /// </summary>
    public bool isEnabled = true;
}

public class UICamera : MonoBehaviour
{
    public int eventReceiverMask = -1;
}

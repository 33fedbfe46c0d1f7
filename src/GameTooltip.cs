using UnityEngine;

public class GameTooltip : SingletonMono<GameTooltip>
{
    const float showTime = 2f;

    public UILabel label;

    float remainTime;

    void Update()
    {
        if (remainTime > 0)
        {
            remainTime -= Time.deltaTime;
            if (remainTime <= 0)
            {
                label.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the text for a moment; depth is that of the tooltip's panel.
    /// </summary>
    public void Show(GameTooltipType type, string text, int depth = 0)
    {
        label.text = text;
        label.gameObject.SetActive(true);
        remainTime = showTime;
    }
}

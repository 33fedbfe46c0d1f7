/// <summary>
/// Opens its "Popup" child with UIManager's open animation and fills in no data.
/// </summary>
public class PopupNewSeasonLadderReward : SingletonMono<PopupNewSeasonLadderReward>
{
    public void Show()
    {
        SingletonMono<UIManager>.Instance.PopupAnimation(transform.Find("Popup").gameObject, PopupAnimationType.Open);
    }
}

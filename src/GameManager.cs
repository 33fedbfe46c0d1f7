using UnityEngine;

public class GameManager : SingletonMono<GameManager>
{
    public PvPType pvpType;
    /// <summary>
    /// Set from the start of a search until it finds no opponent or the PvP is over.
    /// </summary>
    public bool searchingOpponent;

    public void SearchingOpponent()
    {
        searchingOpponent = true;
    }

    public void SetPausePlayBattle(bool pause)
    {
        Time.timeScale = pause ? 0 : 1;
    }

    public void PvPOver(UnitTeam winner)
    {
        searchingOpponent = false;
        if (winner == UnitTeam.Player)
        {
            Singleton<DataManager>.Instance.IncreaseAsset(AssetType.Jewel, DataManager.GetJewelForPvPWin(pvpType), AssetGainReason.PvPWin);
        }

        SingletonMono<UIManager>.Instance.PopupAnimation(GameObject.Find("/UI Root/Popup/PopupPvP/Popup"), PopupAnimationType.Close);
        foreach (PvPItemButton item in SingletonMono<UIManager>.Instance.pvpItems)
        {
            item.ResetButton();
        }
    }
}

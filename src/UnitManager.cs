public class UnitManager : SingletonMono<UnitManager>
{
    /// <summary>
    /// Not while a PvP search or match is under way.
    /// </summary>
    public bool CanPvPNow()
    {
        return !SingletonMono<GameManager>.Instance.searchingOpponent;
    }
}

/*
 * Serializable player profile. Its units give battle power, summed over the strongest ones, and
 * its PvP cooldown is kept as a timestamp string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class UserData
{
    /// <summary>
    /// Minutes that must pass after a PvP before the next one.
    /// </summary>
    const int pvpDelayMin = 10;

    public string userID;
    public string userName;
    public string joinDate;
    public List<CharacterData> units = new List<CharacterData>();

    string lastPvPDate = string.Empty;

    public int PvP3Power
    {
        get { return GetBattlePower(3); }
    }

    public int PvP5Power
    {
        get { return GetBattlePower(5); }
    }

    public int PvP8Power
    {
        get { return GetBattlePower(8); }
    }

    public int GetTotalBattlePower()
    {
        return GetBattlePower(units.Count);
    }

    /// <summary>
    /// Power of the unitCount strongest units.
    /// </summary>
    public int GetBattlePower(int unitCount)
    {
        // Powers 50, 30 and 20 with unitCount 2 give 80; a count past units.Count sums all of
        // them.
        return units.OrderByDescending(unit => unit.power).Take(unitCount).Sum(unit => unit.power);
    }

    public bool CanPvP()
    {
        // An empty date means no PvP yet; otherwise PvP is allowed once 10 × 60 = 600 seconds have
        // passed.
        return lastPvPDate == string.Empty || Util.GetRemainSec24(lastPvPDate, pvpDelayMin * 60) <= 0;
    }

    public void SetLastPvPDateNow()
    {
        lastPvPDate = Util.Now24();
    }
}

/// <summary>
/// One PvP log entry; the type and date are kept as strings.
/// </summary>
public class PvPLogData
{
    public string userID;
    public string userName;
    public string userPortrait;
    public bool result;
    public string pvpType;
    public string date;
}

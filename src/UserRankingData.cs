/// <summary>
/// Plain row of a ranking list: place, player ID, name and rating.
/// </summary>
public class UserRankingData
{
    public int ranking;
    public string userID;
    public string userName;
    public int rating;
}

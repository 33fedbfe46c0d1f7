/// <summary>
/// Plain holder of one stat bonus: the stat, a factor, a value and how it increases, all set
/// together by the constructor.
/// </summary>
public class StatAddInfo
{
    public StatType statType;
    public float statFactor;
    public int statValue;
    public IncreaseType increaseType;

    public StatAddInfo(StatType statType, float statFactor, int statValue, IncreaseType increaseType)
    {
        this.statType = statType;
        this.statFactor = statFactor;
        this.statValue = statValue;
        this.increaseType = increaseType;
    }
}

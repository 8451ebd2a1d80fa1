/// <summary>
/// Names three ad boost kinds; CurrentState holds the selected one.
/// </summary>
public enum AdBoostSetId
{
    POWER,
    DOUBLE,
    HOUR_BOOST
}

/// <summary>
/// Set slots whose ordinals match the FactorySetId integer constants, PLAYER through SET6.
/// </summary>
public enum SetId
{
    PLAYER,
    LEFT_LIFT,
    RIGHT_LIFT,
    SET1,
    SET2,
    SET3,
    SET4,
    SET5,
    SET6
}

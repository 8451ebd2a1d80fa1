/// <summary>
/// Integer set slots mirroring SetId ordinals: PLAYER is 0, the two lifts are 1 and 2, then SET1 to
/// SET6 are 3 to 8.
/// </summary>
public static class FactorySetId
{
    public const int PLAYER = 0;

    public const int LEFT_LIFT = 1;

    public const int RIGHT_LIFT = 2;

    public const int SET1 = 3;

    public const int SET2 = 4;

    public const int SET3 = 5;

    public const int SET4 = 6;

    public const int SET5 = 7;

    public const int SET6 = 8;
}

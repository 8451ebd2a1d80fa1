/// <summary>
/// Zero-based integer indices naming three tables, first through third.
/// </summary>
public static class FactoryTableId
{
    public const int FIRST = 0;
    public const int SECOND = 1;
    public const int THIRD = 2;
}

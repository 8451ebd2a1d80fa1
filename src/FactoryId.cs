/// <summary>
/// Integer factory ids equal to the FactoryTomatoId ordinals, BOY 0 through QUESTION 4.
/// </summary>
public static class FactoryId
{


    public const int BOY = 0;
    public const int GIRL = 1;
    public const int MAN = 2;
    public const int LADY = 3;
    public const int QUESTION = 4;
}

/// <summary>
/// Lowercase string keys for the tomato kinds named in FactoryTomatoId.
/// </summary>
public static class GameKey
{
    public const string QUESRION = "question";
    public const string BOY = "boy";
    public const string GIRL = "girl";
    public const string MAN = "man";
    public const string LADY = "lady";
}

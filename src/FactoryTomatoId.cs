/// <summary>
/// Tomato kinds whose ordinals match the FactoryId constants; the default value is BOY.
/// </summary>
public enum FactoryTomatoId
{
    BOY,
    GIRL,
    MAN,
    LADY,
    QUESTION
}

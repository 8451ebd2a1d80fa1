/// <summary>
/// Hub kinds whose order matches the GiftId integer constants 0 to 3.
/// </summary>
public enum EmojiHubId
{
    FLAG,
    ALPHABET,
    COMMON,
    PREMIUM
}

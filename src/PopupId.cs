/// <summary>
/// Two popup kinds; COLLECTION is the default value, zero.
/// </summary>
public enum PopupId
{
    COLLECTION,
    SELECTION
}

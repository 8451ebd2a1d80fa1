using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short message that rises over the screen; DataService.TextMessageAlert sets its text.
/// </summary>
public class TextMessage : MonoBehaviour
{
    public Text messageText;
}

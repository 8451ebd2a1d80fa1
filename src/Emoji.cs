using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One cell of the emoji grid; EmojiPopup sets its sprite, tick, lock and button.
/// </summary>
public class Emoji : MonoBehaviour
{
    public Image emojiImage;
    public GameObject tickObj;
    public GameObject lockObj;
    public Button emojiButton;
}

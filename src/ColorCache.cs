using UnityEngine;

/// <summary>
/// Scene object that TvPopup holds a reference to; nothing reads it.
/// </summary>
public class ColorCache : MonoBehaviour
{
}

using UnityEngine;

/// <summary>
/// The tomato dropped onto the TV screen when an ad finishes.
/// </summary>
public class TomatoPrefab : MonoBehaviour
{
}

using UnityEngine;

/// <summary>
/// A burst of coins thrown by a tap or a cash payout; the callers switch on one to four of them.
/// </summary>
public class TapCash : MonoBehaviour
{
    public GameObject[] tapCashObj;
}

using UnityEngine;
using UnityEngine.SceneManagement;
using System;

using VoxelBusters.Utility;
using VoxelBusters.NativePlugins;


/// <summary>
/// An example of how to override rate my app behaviour.
/// </summary>
public class RateMyAppAdvanced : MonoBehaviour, IRateMyAppDelegate
{
    #region Unity methods

    /// <summary>
    /// Registers this component as the rate-my-app delegate in Awake, so the plugin consults it
    /// before showing the dialog.
    /// </summary>
    private void Awake ()
    {
        // Set object implementing 'IRateMyAppDelegate' as delegate
        NPBinding.Utility.RateMyApp.Delegate    = this;
    }

    #endregion
    #region IRateMyAppDelegate implementation

    /// <summary>
    /// Returning true means this delegate never blocks the dialog.
    /// </summary>
    public bool CanShowRateMyAppDialog ()
    {
        return true;
    }

    public void OnBeforeShowingRateMyAppDialog ()
    {        
        // If you want to set GUI messages programmatically, you can do it here.
        // Through this variables, you are also allowed to localise popup UI.
        NPSettings.Utility.RateMyApp.Message    = "My own localised message";
    }

    #endregion
}

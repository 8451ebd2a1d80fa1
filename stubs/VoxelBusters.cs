// Stand-in for the Cross-platform Native Plugins (VoxelBusters), a device plugin that is not
// rebuilt: the share sheet prints what it would share and reports that it was closed, the rate
// prompt asks its delegate once as if it were due at launch, and a screenshot is a blank texture
// of the screen's size. The demo scripts' field types are types only.
using System;
using System.Collections;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public enum eShareResult
    {
        CLOSED
    }

    public class ShareSheet
    {
        public string Text;

        internal Texture2D image;

        public void AttachImage(Texture2D texture)
        {
            image = texture;
        }
    }

    public interface IRateMyAppDelegate
    {
        bool CanShowRateMyAppDialog();

        void OnBeforeShowingRateMyAppDialog();
    }

    public static class NPBinding
    {
        public static readonly SharingService Sharing = new SharingService();
        public static readonly UIService UI = new UIService();
        public static readonly UtilityService Utility = new UtilityService();
    }

    public class SharingService
    {
        public void ShowView(ShareSheet sheet, Action<eShareResult> onCompletion)
        {
            Debug.Log("Share sheet: " + sheet.Text + (sheet.image == null ? "" : " [image " + sheet.image.width + "x" + sheet.image.height + "]"));
            onCompletion(eShareResult.CLOSED);
        }
    }

    public class UIService
    {
        /// <summary>
        /// Where a tablet's popover points: a phone has none.
        /// </summary>
        public void SetPopoverPointAtLastTouchPosition()
        {
        }
    }

    public class UtilityService
    {
        public readonly RateMyApp RateMyApp = new RateMyApp();
    }

    public class RateMyApp
    {
        private IRateMyAppDelegate rateDelegate;

        public IRateMyAppDelegate Delegate
        {
            get { return rateDelegate; }
            set
            {
                rateDelegate = value;
                if (value.CanShowRateMyAppDialog())
                {
                    value.OnBeforeShowingRateMyAppDialog();
                    Debug.Log("Rate prompt: " + NPSettings.Utility.RateMyApp.Message);
                }
            }
        }
    }

    public static class NPSettings
    {
        public static readonly UtilitySettings Utility = new UtilitySettings();
    }

    public class UtilitySettings
    {
        public readonly RateMyAppSettings RateMyApp = new RateMyAppSettings();
    }

    public class RateMyAppSettings
    {
        public string Message;
    }

    public class AddressBookContact
    {
    }

    public class Leaderboard
    {
    }

    public enum eLeaderboardTimeScope
    {
    }

    [Flags]
    public enum NotificationType
    {
    }
}

namespace VoxelBusters.NativePlugins.Demo
{
    public class NPDisabledFeatureDemo : MonoBehaviour
    {
    }
}

namespace VoxelBusters.Utility
{
    public static class TextureExtensions
    {
        /// <summary>
        /// Renderer stand-in: waits for the end of the frame and hands over a blank texture.
        /// </summary>
        public static IEnumerator TakeScreenshot(Action<Texture2D> onCompletion)
        {
            yield return new WaitForEndOfFrame();
            onCompletion(new Texture2D(Screen.width, Screen.height) { name = "Screenshot" });
        }
    }

    public class GUIScrollView
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class EnumMaskFieldAttribute : Attribute
    {
        public EnumMaskFieldAttribute(Type enumType)
        {
        }
    }
}

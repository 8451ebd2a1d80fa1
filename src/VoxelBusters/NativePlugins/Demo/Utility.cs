/*
 * Captures a screenshot on start and builds a path using the same file name.
 */
using System.IO;
using UnityEngine;

namespace VoxelBusters.NativePlugins.Demo
{
    public class Utility : MonoBehaviour
    {
        private void Start()
        {
            // Unity writes the file at the end of the frame, not during this call.
            ScreenCapture.CaptureScreenshot("Screenshot.png");
        }

        public static string GetScreenshotPath()
        {
            return Path.Combine(Application.persistentDataPath, "Screenshot.png");
        }
    }
}

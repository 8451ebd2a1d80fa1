/*
 * Declares Inspector-editable share content (an image, a message and a link) for a demo deriving
 * from NPDisabledFeatureDemo.
 */
using UnityEngine;

namespace VoxelBusters.NativePlugins.Demo
{
    public class TwitterDemo : NPDisabledFeatureDemo
    {
        #region Fields

        [SerializeField]
        private Texture2D m_shareImage;

        /// <summary>
        /// These initializers apply only until scene or prefab values are serialized over them.
        /// </summary>
        [SerializeField]
        private string m_shareMessage = "this is what I wanted to share";

        [SerializeField]
        private string m_shareURL = "http://www.sharedemo.example";

        #endregion
    }
}

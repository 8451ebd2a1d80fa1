/*
 * Declares Inspector-editable web view demo inputs: a URL, HTML, script strings and URL schemes.
 */
using UnityEngine;

namespace VoxelBusters.NativePlugins.Demo
{
    public class WebViewDemo : NPDisabledFeatureDemo
    {
        #region Fields

        [SerializeField]
        private string m_url;

        /// <summary>
        /// Multiline(6) shows a six-line text box in the Inspector.
        /// </summary>
        [SerializeField, Multiline(6)]
        private string m_HTMLString;

        [SerializeField]
        private string m_javaScript;

        [SerializeField]
        private string m_evalString;

        /// <summary>
        /// Defaults to three schemes; a saved serialized array replaces this value.
        /// </summary>
        [SerializeField]
        private string[] m_schemeList = new string[] { "unity", "mailto", "tel" };

        #endregion
    }
}

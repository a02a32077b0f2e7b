/*
 * Saves the current monitor layout into an XML element and later reports whether the live layout
 * still matches it. SaveConfiguration writes a ScreenConfiguration node with one child per screen
 * and replaces the element's contents. HasConfigurationChanged reads those children back through
 * LoadConfiguration and compares them with Screen.AllScreens. The element passed to both calls is
 * their only shared state. An element with no ScreenConfiguration node yields Unknown.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

namespace SelsaRen.Common.Misc
{
    internal static class ScreenConfiguration
    {
        private const string XML_SCREEN_CONFIGURATION_NODE = "ScreenConfiguration";

        /// <summary>
        /// Parses the parent's inner XML as a separate document, so the ScreenConfiguration node
        /// must be the root of that content. Returns null when the content is empty, lacks the
        /// node, or the node has no children. Malformed XML and bad child nodes throw instead.
        /// </summary>
        private static ScreenInfo[] LoadConfiguration(XmlNode parent)
        {
            if (!string.IsNullOrEmpty(parent.InnerXml))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(parent.InnerXml);

                XmlNode node = xmlDoc.SelectSingleNode(XML_SCREEN_CONFIGURATION_NODE);
                if (node != null && node.ChildNodes.Count > 0)
                {
                    List<ScreenInfo> configs = new List<ScreenInfo>();

                    // Each child node is read as one screen, and a child without the expected
                    // attributes makes the ScreenInfo constructor throw.
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        ScreenInfo screenInfo = new ScreenInfo(child);
                        configs.Add(screenInfo);
                    }

                    return configs.ToArray();
                }
            }
            return null;
        }

        /// <summary>
        /// RemoveAll clears the parent's attributes as well as its children. The node is built in a
        /// scratch document and copied in as text through InnerXml, so no node import between
        /// documents is needed.
        /// </summary>
        public static void SaveConfiguration(XmlElement parent)
        {
            parent.RemoveAll();
            
            var xmlDoc = new XmlDocument();

            XmlNode topNode = xmlDoc.CreateElement(XML_SCREEN_CONFIGURATION_NODE);
            xmlDoc.PrependChild(topNode);

            ScreenInfo[] configs = GetCurrentSystemScreenConfiguration();

            foreach (ScreenInfo config in configs)
            {
                XmlNode node = config.CreateXmlNode(xmlDoc);
                topNode.AppendChild(node);
            }

            parent.InnerXml = xmlDoc.InnerXml;
        }

        private static ScreenInfo[] GetCurrentSystemScreenConfiguration()
        {
            Screen[] screens = Screen.AllScreens;
            List<ScreenInfo> configs = new List<ScreenInfo>();

            foreach (Screen screen in screens)
            {
                ScreenInfo screenInfo = new ScreenInfo(screen);
                configs.Add(screenInfo);
            }

            return configs.ToArray();
        }

        public static ScreenConfigurationStatus HasConfigurationChanged(XmlElement parent)
        {
            ScreenInfo[] current = GetCurrentSystemScreenConfiguration();

            ScreenInfo[] saved;

            try
            {
                saved = LoadConfiguration(parent);
            }
            catch
            {
                return ScreenConfigurationStatus.Unknown;
            }

            if (saved == null) return ScreenConfigurationStatus.Unknown;

            // A different screen count is reported as Changed without comparing any entries.
            if (saved.Length != current.Length)
            {
                return ScreenConfigurationStatus.Changed;
            }

            // Matching is by existence, not position, so saved [A, B] against live [B, A] gives
            // Unchanged.
            foreach (var config in current)
            {
                if (!Array.Exists(saved, s => ((IComparable<ScreenInfo>)s).CompareTo(config) == 0))
                {
                    return ScreenConfigurationStatus.Changed;
                }
            }

            return ScreenConfigurationStatus.Unchanged;

        }
    }
}

/*
 * Holds a snapshot of one monitor: device name, bounds size and primary flag. It is built either
 * from a live Screen or from a saved XML node, written out by CreateXmlNode, and compared field by
 * field through the explicit IComparable implementation. ScreenConfiguration puts the live form on
 * one side of that comparison and the XML form on the other.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace SelsaRen.Common.Misc
{
    internal class ScreenInfo : IComparable<ScreenInfo>
    {
        // Screen DeviceName, if virtual driver installed, could have null terminated character at the end of DeviceName
        // which could be difficult to notice that it's different from real value
        private readonly string m_DeviceName = "";
        /// <summary>
        /// Width and height come from Screen.Bounds, so they are the full monitor size rather than
        /// the working area; the screen's position is not kept.
        /// </summary>
        private readonly int m_Width;
        private readonly int m_Height;
        private readonly bool m_IsPrimary;

        public ScreenInfo(Screen screen)
        {
            m_DeviceName = screen.DeviceName;
            m_Width = screen.Bounds.Width;
            m_Height = screen.Bounds.Height;
            m_IsPrimary = screen.Primary;
        }

        /// <summary>
        /// All four attributes must be present, because a missing one makes the .Value access
        /// throw. Non-numeric width or height, or a flag other than true/false text, makes Convert
        /// throw FormatException. Convert.ToBoolean reads back the "True"/"False" text that
        /// bool.ToString writes in CreateXmlNode.
        /// </summary>
        public ScreenInfo(XmlNode node)
        {
            m_DeviceName = node.Attributes[XML_ATTRIBUTE_DEVICE_NAME].Value;
            m_Width = Convert.ToInt32(node.Attributes[XML_ATTRIBUTE_WIDTH].Value);
            m_Height = Convert.ToInt32(node.Attributes[XML_ATTRIBUTE_HEIGHT].Value);
            m_IsPrimary = Convert.ToBoolean(node.Attributes[XML_ATTRIBUTE_IS_PRIMARY].Value);
        }

        private const string XML_SCREEN_NODE = "Screen";
        private const string XML_ATTRIBUTE_DEVICE_NAME = "DeviceName";
        private const string XML_ATTRIBUTE_WIDTH = "Width";
        private const string XML_ATTRIBUTE_HEIGHT = "Height";
        private const string XML_ATTRIBUTE_IS_PRIMARY = "IsPrimary";

        public string DeviceName
        {
            get { return m_DeviceName; }
        }
        public int Width
        {
            get { return m_Width; }
        }
        public int Height
        {
            get { return m_Height; }
        }
        public bool IsPrimary
        {
            get { return m_IsPrimary; }
        }

        /// <summary>
        /// Cuts the string at the first "\0", so "ABC\0xyz" becomes "ABC". Null or empty input is
        /// returned unchanged.
        /// </summary>
        private string ReplaceNullTerminateChar(string input)
        {
            if (string.IsNullOrEmpty(input)) return input;

            int index = input.IndexOf("\0");

            if (index != -1)
            {
                return input.Substring(0, index);
            }

            return input;
        }

        /// <summary>
        /// Builds an unattached Screen element in the given document, and the caller must append
        /// it. Only the written device name is cut at a null character; the in-memory DeviceName
        /// keeps it.
        /// </summary>
        internal XmlNode CreateXmlNode(XmlDocument document)
        {
            XmlElement elScreen = document.CreateElement(XML_SCREEN_NODE);

            XmlAttribute devNameAttribute = document.CreateAttribute(XML_ATTRIBUTE_DEVICE_NAME);
            devNameAttribute.Value = ReplaceNullTerminateChar(DeviceName);

            XmlAttribute widthAttribute = document.CreateAttribute(XML_ATTRIBUTE_WIDTH);
            widthAttribute.Value = Width.ToString();

            XmlAttribute heightAttribute = document.CreateAttribute(XML_ATTRIBUTE_HEIGHT);
            heightAttribute.Value = Height.ToString();

            XmlAttribute isPrimaryAttribute = document.CreateAttribute(XML_ATTRIBUTE_IS_PRIMARY);
            isPrimaryAttribute.Value = IsPrimary.ToString();

            elScreen.Attributes.Append(devNameAttribute);
            elScreen.Attributes.Append(widthAttribute);
            elScreen.Attributes.Append(heightAttribute);
            elScreen.Attributes.Append(isPrimaryAttribute);
            
            return elScreen;
        }

        /// <summary>
        /// Only equality is meaningful here: the result is 0 when all four fields match and -1
        /// otherwise, never 1, so it cannot order screens. Device names are compared with exact
        /// string equality. Because the implementation is explicit, callers must cast to
        /// IComparable&lt;ScreenInfo&gt;, as HasConfigurationChanged does.
        /// </summary>
        int IComparable<ScreenInfo>.CompareTo(ScreenInfo other)
        {
            if ((other.DeviceName != DeviceName) ||
                (other.Width != Width) ||
                (other.Height != Height) ||
                (other.IsPrimary != IsPrimary))
                return -1;
            return 0;
        }
    }
}

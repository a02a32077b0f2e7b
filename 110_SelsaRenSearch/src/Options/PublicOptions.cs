/*
 * Groups the public search, shortcut and toolbar settings sections. Each is written as its own XML
 * element and is created with defaults in the constructor.
 */
using System;
using System.Xml.Serialization;

namespace SelsaRen.Search.Options
{
    [Serializable]
    public class PublicOptions
    {
        SearchOptionsPublic m_searchOptionsPublic;
        ShortcutOptionsPublic m_shortcutOptions;
        ToolbarOptions m_toolbarOptions;

        [XmlElement(ElementName = "SearchOptionsPublic", IsNullable = false)]
        public SearchOptionsPublic SearchOptionsPublic
        {
            get { return m_searchOptionsPublic; }
            set { m_searchOptionsPublic = value; }
        }

        [XmlElement(ElementName = "ShortcutOptionsPublic", IsNullable = false)]
        public ShortcutOptionsPublic ShortcutOptionsPublic
        {
            get { return m_shortcutOptions; }
            set { m_shortcutOptions = value; }
        }

        /// <summary>
        /// The file holds the element name ToolbarOptions, not the property name ToolbarOpt.
        /// Renaming the property therefore leaves saved files readable.
        /// </summary>
        [XmlElement(ElementName = "ToolbarOptions", IsNullable = false)]
        public ToolbarOptions ToolbarOpt
        {
            get { return m_toolbarOptions; }
            set { m_toolbarOptions = value; }
        }

        public PublicOptions()
        {
            m_searchOptionsPublic = new SearchOptionsPublic();
            m_shortcutOptions = new ShortcutOptionsPublic();
            m_toolbarOptions = new ToolbarOptions();
        }
    }
}

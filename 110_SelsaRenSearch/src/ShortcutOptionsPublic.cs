/*
 * Stores five shortcut strings, whose defaults come from the resource file, and five booleans that
 * default to true, for XML persistence. No member carries an XML attribute, so each element is
 * named after its property. Renaming a property makes values saved under the old name fall back to
 * their defaults. XmlSerializer uses the parameterless constructor, and the field initializers run
 * before any element is read, so anything the XML leaves out keeps its default.
 */
using System;
using System.Xml.Serialization;
using SelsaRen.Search.Properties;

namespace SelsaRen.Search
{
    [Serializable]
    [XmlRootAttribute(ElementName = "ShortcutOptionsPublic", IsNullable = false)]
    public class ShortcutOptionsPublic
    {
        /// <summary>
        /// These are read from the resources each time an instance is built. The setters below
        /// accept any string, including an empty string or null, without checking it.
        /// </summary>
        string m_objectSearchLetter = Resources.OBJECT_SEARCH_DEFAULT_SHORTCUT;
        string m_textSearchLetter = Resources.TEXT_SEARCH_DEFAULT_SHORTCUT;
        string m_smartRenameLetter = Resources.SMART_RENAME_DEFAULT_SHORTCUT;
        string m_visualDepLetter = Resources.VISUAL_DEP_DEFAULT_SHORTCUT;
        string m_editExtendedLetter = Resources.VISUAL_EDIT_EXTENDED_SHORTCUT;

        bool m_checkObject = true;
        bool m_checkText = true;
        bool m_checkRename = true;
        bool m_checkVisual = true;
        bool m_checkExtended = true;

        public string ObjectSearchLetter
        {
            get { return m_objectSearchLetter; }
            set { m_objectSearchLetter = value; }
        }

        public string TextSearchLetter
        {
            get { return m_textSearchLetter; }
            set { m_textSearchLetter = value; }
        }

        public string SmartRenameLetter
        {
            get { return m_smartRenameLetter; }
            set { m_smartRenameLetter = value; }
        }

        public string VisualDepLetter
        {
            get { return m_visualDepLetter; }
            set { m_visualDepLetter = value; }
        }

        public string EditExtendedLetter
        {
            get { return m_editExtendedLetter; }
            set { m_editExtendedLetter = value; }
        }

        public bool ObjectSearchCheck
        {
            get { return m_checkObject; }
            set { m_checkObject = value; }
        }

        public bool TextSearchCheck
        {
            get { return m_checkText; }
            set { m_checkText = value; }
        }

        public bool SmartRenameCheck
        {
            get { return m_checkRename; }
            set { m_checkRename = value; }
        }

        public bool VisualDepCheck
        {
            get { return m_checkVisual; }
            set { m_checkVisual = value; }
        }

        public bool EditExtendedCheck
        {
            get { return m_checkExtended; }
            set { m_checkExtended = value; }
        }

        public ShortcutOptionsPublic()
        {

        }
    }
}

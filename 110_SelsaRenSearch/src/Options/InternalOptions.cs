/*
 * Groups the two internal database search settings sections. The constructor creates both, so a
 * new options object starts with neither of them null.
 */
using System;
using System.Xml.Serialization;
using SelsaRen.Search.Options.Internal;

namespace SelsaRen.Search.Options
{
    [Serializable]
    public class InternalOptions
    {
        /// <summary>
        /// This field backs the object search section and the next one backs the text section,
        /// whatever their names say. Each property returns the field whose type it exposes.
        /// </summary>
        DatabaseObjectSearchOptionsInternal m_databaseTextSearchOptionsInternal;
        DatabaseTextSearchOptionsInternal m_databaseObjectSearchOptionsInternal;

        [XmlElement(ElementName = "DatabaseObjectSearchOptionsInternal", IsNullable = false)]
        public DatabaseObjectSearchOptionsInternal DatabaseObjectSearchOptionsInternal
        {
            get { return m_databaseTextSearchOptionsInternal; }
            set { m_databaseTextSearchOptionsInternal = value; }
        }

        [XmlElement(ElementName = "DatabaseTextSearchOptionsInternal", IsNullable = false)]
        public DatabaseTextSearchOptionsInternal DatabaseTextSearchOptionsInternal
        {
            get { return m_databaseObjectSearchOptionsInternal; }
            set { m_databaseObjectSearchOptionsInternal = value; }
        }

        public InternalOptions()
        {
            m_databaseTextSearchOptionsInternal = new DatabaseObjectSearchOptionsInternal();
            m_databaseObjectSearchOptionsInternal = new DatabaseTextSearchOptionsInternal();
        }
    }
}

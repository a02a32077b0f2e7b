/*
 * Holds one saved object search (search text, server, database, which parts to match, exact-match
 * and system-object flags, escape character and object types) in a form XmlSerializer can write
 * and read back. The public properties are read and written through the XML element and array
 * names in their attributes, so renaming one of those names changes the stored format. The
 * internal constructor copies one entry into another.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SelsaRen.Search
{
    [DefaultProperty("")]
    [Description("Combo Box")]
    [Serializable]
    public class HistoryObjectSearch
    {
        /// <summary>
        /// Fields start as empty strings and an empty list rather than null, so a new entry can be
        /// written and read without null checks.
        /// </summary>
        private string m_searchText = "";
        private string m_serverName = "";
        private string m_databaseName = "";
        private ArrayList m_objectTypes = new ArrayList();
        private bool m_objectNames = false;
        /// <summary>
        /// Column names are the only scope searched by default; the other scope flags start false.
        /// </summary>
        private bool m_columnNames = true;
        private bool m_indexNames = false;
        private bool m_objectBodies = false;
        private bool m_exactMatch = false;
        private bool m_systemObject = false;
        private string m_escapeCharacter = "";

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to build instances when it reads
        /// them back.
        /// </summary>
        public HistoryObjectSearch()
        {
        }

        internal HistoryObjectSearch(HistoryObjectSearch instance)
        {
            this.SearchText = instance.SearchText;
            this.ServerName = instance.ServerName;
            this.DataBaseName = instance.DataBaseName;
            this.ObjectNames = instance.ObjectNames;
            this.ColumnNames = instance.ColumnNames;
            this.IndexNames = instance.IndexNames;
            this.ObjectBodies = instance.ObjectBodies;
            this.ExactMatch = instance.ExactMatch;
            this.SystemObjects = instance.SystemObjects;
            this.EscapeCharacter = instance.EscapeCharacter;
            // Only the list reference is assigned, so the copy and the source share one
            // ObjectTypes list, and a change to it shows in both.
            this.ObjectTypes = instance.ObjectTypes;
        }

        /// <summary>
        /// With IsNullable false, a null value leaves the element out of the XML instead of writing
        /// a nil element.
        /// </summary>
        [XmlElement(ElementName = "SearchText", IsNullable = false)]
        public string SearchText
        {
            get
            {
                return m_searchText;
            }
            set
            {               
                m_searchText = value;
            }
        }

        [XmlElement(ElementName = "ServerName", IsNullable = false)]
        public string ServerName
        {
            get
            {
                return m_serverName;
            }
            set
            {               
                m_serverName = value;
            }
        }

        [XmlElement(ElementName = "DataBaseName", IsNullable = false)]
        public string DataBaseName
        {
            get
            {
                return m_databaseName;
            }
            set
            {               
                m_databaseName = value;
            }
        }

        [XmlElement(ElementName = "ObjectNames", IsNullable = false)]
        public bool ObjectNames
        {
            get { return m_objectNames; }
            set { m_objectNames = value; }
        }

        [XmlElement(ElementName = "ColumnNames", IsNullable = false)]
        public bool ColumnNames
        {
            get { return m_columnNames; }
            set { m_columnNames = value; }
        }

        [XmlElement(ElementName = "IndexNames", IsNullable = false)]
        public bool IndexNames
        {
            get { return m_indexNames; }
            set { m_indexNames = value; }
        }

        [XmlElement(ElementName = "ObjectBodies", IsNullable = false)]
        public bool ObjectBodies
        {
            get { return m_objectBodies; }
            set { m_objectBodies = value; }
        }

        /// <summary>
        /// The XML element is named SystemObjects, while the backing field is m_systemObject.
        /// </summary>
        [XmlElement(ElementName = "SystemObjects", IsNullable = false)]
        public bool SystemObjects
        {
            get { return m_systemObject; }
            set { m_systemObject = value; }
        }

        [XmlElement(ElementName = "ExactMatch", IsNullable = false)]
        public bool ExactMatch
        {
            get { return m_exactMatch; }
            set { m_exactMatch = value; }
        }

        [XmlElement(ElementName = "EscapeCharacter", IsNullable = false)]
        public string EscapeCharacter
        {
            get { return m_escapeCharacter; }
            set { m_escapeCharacter = value; }
        }

        /// <summary>
        /// Each entry is written as an ObjectType element inside an ObjectTypes element, and read
        /// back into the list as a string.
        /// </summary>
        [XmlArray("ObjectTypes")]
        [XmlArrayItem("ObjectType", typeof(string))]
        public ArrayList ObjectTypes
        {
            get
            {
                return m_objectTypes;
            }
            set
            {
                m_objectTypes = value;
            }
        }
    }
}

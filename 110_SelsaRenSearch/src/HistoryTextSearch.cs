/*
 * Defines the XML-serializable state for the database text search. A root object holds a list of
 * past searches and a list of LastDBText entries. Each HistoryTextSearch record stores one
 * search's text, its server and database names, a set of option flags, a date format and a list of
 * object types. XmlSerializer builds these objects with the public parameterless constructors and
 * fills them through the public setters, so every stored value needs a public get/set pair. Field
 * initializers supply the defaults, and those defaults remain for any element that the XML does
 * not contain.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SelsaRen.Search
{

    [Serializable]
    [XmlRootAttribute(ElementName = "DatabaseTextSearchOptionsInternal", IsNullable = false)]
    public class DatabaseTextSearchOptionsInternal
    {
        /// <summary>
        /// Created in the constructor, so a new instance writes an empty HistoryTextSearchList
        /// element instead of leaving it out. The setter can still replace the list with null.
        /// </summary>
        private System.Collections.Generic.List<HistoryTextSearch> m_HistoryTextSearchList;

        public System.Collections.Generic.List<HistoryTextSearch> HistoryTextSearchList
        {
            get { return m_HistoryTextSearchList; }
            set { m_HistoryTextSearchList = value; }
        }

        private System.Collections.Generic.List<SelsaRen.Search.Last_Used_DB.LastDBText> m_LastDBTextSearchList;

        public System.Collections.Generic.List<SelsaRen.Search.Last_Used_DB.LastDBText> LastDBTextSearchList
        {
            get { return m_LastDBTextSearchList; }
            set { m_LastDBTextSearchList = value; }
        }

        /// <summary>
        /// Only the history list is created here. LastDBTextSearchList stays null until something
        /// assigns it, so code that reads it from a new instance must check for null.
        /// </summary>
        public DatabaseTextSearchOptionsInternal()
        {
            m_HistoryTextSearchList = new System.Collections.Generic.List<HistoryTextSearch>();
        }
    }

    [Serializable]
    [DefaultPropertyAttribute("")]
    [DescriptionAttribute("Text Search")]
    public class HistoryTextSearch
    {
        /// <summary>
        /// Every flag starts false and every string starts empty, so a new entry has all options
        /// off and no text, server or database name.
        /// </summary>
        private bool m_numColumns = false;
        private bool m_uniqueColumns = false;
        private bool m_dateColumns = false;
        private bool m_exactMatch = false;
        private bool m_views = false;
        private bool m_systemObjects = false;

        private string m_searchText = string.Empty;
        private string m_serverName = string.Empty;
        private string m_databaseName = string.Empty;
        /// <summary>
        /// TextType is a plain bool, so XML without a TextType element reads back as true because
        /// of this initializer.
        /// </summary>
        private bool m_textType = true; // Text is default type
        private string m_dateFormat = string.Empty;
        private System.Collections.ArrayList m_objectTypes = new System.Collections.ArrayList();

        public HistoryTextSearch()
        { }

        /// <summary>
        /// Copies the properties one at a time. The strings are immutable, so sharing them has no
        /// side effect. ObjectTypes is assigned by reference, though, so the copy and the source
        /// share one ArrayList, and an Add or Remove on either list shows in both. Any new property
        /// must also be copied here, or copies will carry its default value.
        /// </summary>
        internal HistoryTextSearch(HistoryTextSearch instance)
        {
            this.SearchText = instance.SearchText;
            this.ServerName = instance.ServerName;
            this.DataBaseName = instance.DataBaseName;
            this.NumericColumns = instance.NumericColumns;
            this.TextType = instance.TextType;
            this.UniqueColumns = instance.UniqueColumns;
            this.DateColumns = instance.DateColumns;
            this.ExactMatch = instance.ExactMatch;
            this.SearchViews = instance.SearchViews;
            this.SystemObjects = instance.SystemObjects;
            this.DateFormat = instance.DateFormat;
            this.ObjectTypes = instance.ObjectTypes;
        }

        /// <summary>
        /// Each XmlElementAttribute sets the element name apart from the property name. A property
        /// can therefore be renamed without breaking saved files, but changing ElementName makes
        /// existing files read back the default. IsNullable = false means a null value writes no
        /// element at all.
        /// </summary>
        [XmlElementAttribute(ElementName = "SearchText", IsNullable = false)]
        public string SearchText
        {
            get { return m_searchText; }
            set { m_searchText = value; }
        }

        [XmlElementAttribute(ElementName = "ServerName", IsNullable = false)]
        public string ServerName
        {
            get { return m_serverName; }
            set { m_serverName = value; }
        }

        [XmlElementAttribute(ElementName = "DataBaseName", IsNullable = false)]
        public string DataBaseName
        {
            get { return m_databaseName; }
            set { m_databaseName = value; }
        }

        [XmlElementAttribute(ElementName = "NumericColumns", IsNullable = false)]
        public bool NumericColumns
        {
            get { return m_numColumns; }
            set { m_numColumns = value; }
        }

        [XmlElementAttribute(ElementName = "TextType", IsNullable = false)]
        public bool TextType
        {
            get { return m_textType; }
            set { m_textType = value; }
        }

        [XmlElementAttribute(ElementName = "UniqueColumns", IsNullable = false)]
        public bool UniqueColumns
        {
            get { return m_uniqueColumns; }
            set { m_uniqueColumns = value; }
        }

        [XmlElementAttribute(ElementName = "DateColumns", IsNullable = false)]
        public bool DateColumns
        {
            get { return m_dateColumns; }
            set { m_dateColumns = value; }
        }

        [XmlElementAttribute(ElementName = "ExactMatch", IsNullable = false)]
        public bool ExactMatch
        {
            get { return m_exactMatch; }
            set { m_exactMatch = value; }
        }

        [XmlElementAttribute(ElementName = "SearchViews", IsNullable = false)]
        public bool SearchViews
        {
            get { return m_views; }
            set { m_views = value; }
        }

        [XmlElementAttribute(ElementName = "SystemObjects", IsNullable = false)]
        public bool SystemObjects
        {
            get { return m_systemObjects; }
            set { m_systemObjects = value; }
        }

        [XmlElementAttribute(ElementName = "DateFormat", IsNullable = false)]
        public string DateFormat
        {
            get { return m_dateFormat; }
            set { m_dateFormat = value; }
        }

        /// <summary>
        /// Written as an ObjectTypes element with one ObjectType child per entry. Only string is
        /// declared as the item type, so XmlSerializer cannot write entries of any other type held
        /// in this untyped list.
        /// </summary>
        [XmlArray("ObjectTypes")]
        [XmlArrayItem("ObjectType", typeof(string))]
        public System.Collections.ArrayList ObjectTypes
        {
            get { return m_objectTypes; }
            set { m_objectTypes = value; }
        }
    }
}

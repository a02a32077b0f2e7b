using System;
using System.Xml.Serialization;

namespace SelsaRen.Complete.TabNavigation
{
    /// <summary>
    /// TabInfo Xml node
    /// </summary>
#pragma warning disable RCS1102 // Make class static.
    public class TabInfo
#pragma warning restore RCS1102 // Make class static.
    {
        #region Public XmlElement properties

        //TabInfo Unique tab key
        [XmlElement("UniqueTabKey")]
#pragma warning disable RCS1187 // Use constant instead of field.
        public string UniqueTabKey { get => m_uniqueTabKey; set => m_uniqueTabKey = value; }
#pragma warning restore RCS1187 // Use constant instead of field.

        //PathToXml
        [XmlElement("PathToXml")]
#pragma warning disable RCS1187 // Use constant instead of field.
        public string PathToXml { get => m_fullPathToXml; set => m_fullPathToXml = value; }
#pragma warning restore RCS1187 // Use constant instead of field.

        //IsOpened
        [XmlElement("IsOpened")]
#pragma warning disable RCS1187 // Use constant instead of field.
        public bool IsOpened { get => m_isOpened; set => m_isOpened = value; }
#pragma warning restore RCS1187 // Use constant instead of field.

        //ClosedOn
        [XmlElement("ClosedOn")]
#pragma warning disable RCS1187 // Use constant instead of field.
        public DateTime ClosedOn { get => m_closedOn; set => m_closedOn = value; }
#pragma warning restore RCS1187 // Use constant instead of field.

        //SessionID
        [XmlElement("SessionID")]
#pragma warning disable RCS1187 // Use constant instead of field.
        public int SessionID { get => m_sessionID; set => m_sessionID = value; }
#pragma warning restore RCS1187 // Use constant instead of field.

        //WorkspaceTab
        [XmlElement("WorkspaceTab")]
#pragma warning disable RCS1187 // Use constant instead of field.
        public bool WorkspaceTab { get => m_workspaceTab; set => m_workspaceTab = value; }
#pragma warning restore RCS1187 // Use constant instead of field.

        #endregion //Public XmlElement properties

        #region Class ctors

        /// <summary>
        /// Empty default ctor
        /// </summary>
        public TabInfo()
        {
        }

        /// <summary>
        /// Parameter fully defind ctor used when the class instance has to be created
        /// </summary>
        /// <param name="uniqueKey">Tab unique key</param>
        /// <param name="path">Tab path to XML[current directory] </param>
        /// <param name="sessionID">Session ID</param>
        public TabInfo(string uniqueKey, string path, int sessionID)
        {
            // XmlSerializer needs the public parameterless constructor. This one is for a newly
            // created tab.
            m_uniqueTabKey = uniqueKey;
            // The file path is folder, backslash, key and ".xml"; for example "Tabs" and "abc"
            // give "Tabs\abc.xml".
            m_fullPathToXml = path + @"\" + uniqueKey + ".xml";
            // A new tab starts as opened, and ClosedOn stays DateTime.MinValue until it is set.
            m_isOpened = true;
            m_sessionID = sessionID;
        }

        /// <summary>
        /// Parameter fully defind ctor used when the class instance has to be created
        /// </summary>
        /// <param name="uniqueKey">Tab unique key</param>
        /// <param name="path">Tab path to XML[current directory] </param>
        /// <param name="sessionID">Session ID</param>
        /// <param name="workSpaceTab">Workspace tab flag</param>
        public TabInfo(string uniqueKey, string path, int sessionID, bool workSpaceTab) : this(uniqueKey, path,
            sessionID)
        {
            // Key, path and session are set by the chained constructor first. The other
            // constructors leave WorkspaceTab false.
            m_workspaceTab = workSpaceTab;
        }

        #endregion //Class ctors

        #region Private fields

        /// <summary>
        /// These back the XmlElement properties. The element names are the saved file format, so
        /// renaming them stops files that were already saved from loading.
        /// </summary>
        private string m_uniqueTabKey;
        private string m_fullPathToXml;
        private bool m_isOpened;
        private DateTime m_closedOn;
        private int m_sessionID;
        private bool m_workspaceTab;

        #endregion //Private fields
    }
}

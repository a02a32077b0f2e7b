/*
 * Stores the database object search settings: the date format, the table filter flag, the two
 * history lists and which rows a cell copy takes. The copy mode is held to a fixed set of values.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using SelsaRen.Search.Last_Used_DB;

namespace SelsaRen.Search.Options.Internal
{
    [Serializable]
    [XmlRoot(ElementName = "DatabaseObjectSearchOptionsInternal", IsNullable = false)]
    public class DatabaseObjectSearchOptionsInternal
    {
        string m_dbSearchDateFormat = "mm/dd/yyyy";

        List<HistoryObjectSearch> m_historyObjectSearchList;
        /// <summary>
        /// The constructor does not create this list, so it stays null unless it is set or filled
        /// from the file.
        /// </summary>
        List<LastDBObject> m_lastDBObjectSearchList;
        string m_cellCopyRows = "CURRENT";
        bool m_tableFilter = true;

        public bool TableFilter
        {
            get { return m_tableFilter; }
            set { m_tableFilter = value; }
        }

        public string DbSearchDateFormat
        {
            get { return m_dbSearchDateFormat; }
            set { m_dbSearchDateFormat = value; }
        }

        public List<HistoryObjectSearch> HistoryObjectSearchList
        {
            get { return m_historyObjectSearchList; }
            set { m_historyObjectSearchList = value; }
        }

        public List<LastDBObject> LastDBObjectSearchList
        {
            get { return m_lastDBObjectSearchList; }
            set { m_lastDBObjectSearchList = value; }
        }

        public string CellCopyRows
        {
            get { return m_cellCopyRows; }
            set 
            {
                // The comparison is ordinal, so only the exact upper-case words pass. For example
                // "RANGE" is kept, while "range" or "ALL " falls back to "CURRENT".
                if (value.Equals("ALL", StringComparison.Ordinal) ||
                    value.Equals("CURRENT", StringComparison.Ordinal) ||
                    value.Equals("RANGE", StringComparison.Ordinal))
                {
                    m_cellCopyRows = value;
                }
                else
                {
                    m_cellCopyRows = "CURRENT";
                }
            }
        }

        public DatabaseObjectSearchOptionsInternal()
        {
            // Only the search history list gets an empty default.
            m_historyObjectSearchList = new List<HistoryObjectSearch>();
        }
    }
}

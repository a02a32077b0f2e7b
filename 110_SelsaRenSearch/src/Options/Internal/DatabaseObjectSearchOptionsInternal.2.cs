using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SelsaRen.Search.Options.Internal
{
/// <summary>
/// Lists database objects options
/// </summary>
[Serializable]
[XmlRoot(ElementName = "DatabaseObjectSearchOptionsInternal", IsNullable = false)]
public class DatabaseObjectSearchOptionsInternal
{
	/// <summary>
	/// Defaults apply when the saved XML has no element for the field.
	/// </summary>
	private string m_dbSearchDateFormat = "MM/DD/YYYY";	
	private string m_cellCopyRows = "CURRENT";
	private bool m_tableFilter = true;
	private List<HistoryObjectSearch> m_historyObjectSearchList;
	/// <summary>
	/// Not created in the constructor, so this list is null unless a loaded file or a caller sets
	/// it.
	/// </summary>
	private List<Last_Used_DB.LastDBObject> m_lastDBObjectSearchList;

	#region Properties

	/// <summary>
	/// Determines if table filter in new object search is checked
	/// </summary>
	public bool TableFilter
	{
		get { return m_tableFilter; }
		set { m_tableFilter = value; }
	}

	/// <summary>
	/// Header format to be used on results view
	/// </summary>
	public string DbSearchDateFormat
	{
		get { return m_dbSearchDateFormat; }
		set { m_dbSearchDateFormat = value; }
	}

	/// <summary>
	/// Object search history list
	/// </summary>
	public List<HistoryObjectSearch> HistoryObjectSearchList
	{
		get { return m_historyObjectSearchList; }
		set { m_historyObjectSearchList = value; }
	}

	/// <summary>
	/// Provides a list of last used databases for new database objext search
	/// </summary>
	public List<Last_Used_DB.LastDBObject> LastDBObjectSearchList
	{
		get { return m_lastDBObjectSearchList; }
		set { m_lastDBObjectSearchList = value; }
	}

	/// <summary>
	/// Which rows are to be included when doing copy operation
	/// </summary>
	public string CellCopyRows
	{
		get { return m_cellCopyRows; }
		set
		{
			// Only ALL, CURRENT and RANGE are kept, case-sensitively; any other text, such as
			// "all", falls back to CURRENT. A null value throws on Equals.
			if (value.Equals("ALL") || //No localization
				value.Equals("CURRENT") || //No localization
				value.Equals("RANGE")) //No localization
				m_cellCopyRows = value;
			else
				m_cellCopyRows = "CURRENT"; //No localization
		}
	}

	#endregion Properties

	public DatabaseObjectSearchOptionsInternal()
	{
		// The history list always starts empty rather than null; the last-used list gets no such
		// default.
		m_historyObjectSearchList = new List<HistoryObjectSearch>();
	}
}
}

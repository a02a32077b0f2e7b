using System.Collections.Generic;
using System.Data;

namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
	/// <summary>
	/// Determine on which databases are monitored tables restored
	/// </summary>
	public class MonitoredTableCollection
	{
		/// <summary>
		/// Keyed by the name passed to the setter; the getter matches on that same key.
		/// </summary>
		readonly Dictionary<string, DataTable> m_monitoredDataTables = new Dictionary<string, DataTable>();

		public DataTable this[string databaseName]
		{
			get
			{
				// The table stored under the matching key is returned.
				DataTable dataTable;
				if (databaseName != null && m_monitoredDataTables.TryGetValue(databaseName, out dataTable))
				{
					return dataTable;
				}
				return null;
			}

			set
			{
				// Setting an existing key replaces its table, so each name holds at most one
				// entry.
				if (m_monitoredDataTables.ContainsKey(databaseName))
				{
					m_monitoredDataTables.Remove(databaseName);
				}

				m_monitoredDataTables.Add(databaseName, value);
			}
		}

		public int Count
		{
			get { return m_monitoredDataTables.Count; }
		}
	}
}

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
		/// Keyed by the name passed to the setter, but the getter matches on each table's DataSet
		/// name instead.
		/// </summary>
		readonly Dictionary<string, DataTable> m_monitoredDataTables = new Dictionary<string, DataTable>();

		public DataTable this[string databaseName]
		{
			get
			{
				foreach (KeyValuePair<string, DataTable> dataTable in m_monitoredDataTables)
				{
					// Tables without a DataSet throw here; the first match found while enumerating
					// is returned.
					if (dataTable.Value.DataSet.DataSetName.Equals(databaseName))
					{
						return dataTable.Value;
					}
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

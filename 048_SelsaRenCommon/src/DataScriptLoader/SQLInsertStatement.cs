/*
 * Holds the target and column list of one parsed insert, together with the file name, row and
 * column position where it was found. Each instance gets a fresh Guid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.DataScriptLoader
{
	public class SQLInsertStatement
	{
		public int Column { get; set; }
		/// <summary>
		/// Returns a new array each time, so changing the result does not alter the stored columns.
		/// </summary>
		public SQLTableColumn[] Columns => m_Columns.ToArray();
		public string Database { get; }
		public string FileName { get; }
		public Guid ID { get; }
		public int Row { get; set; }
		public string Schema { get; }
		public string Server { get; }
		public string Table { get; }

		/// <summary>
		/// Joins the non-blank parts with dots. For example, a null Server with "db", "dbo" and "T"
		/// gives "db.dbo.T".
		/// </summary>
		public string GetFullTableName()
		{
			StringBuilder result = new StringBuilder();
			foreach (string value in new string[] { Server, Database, Schema, Table })
			{
				if (string.IsNullOrWhiteSpace(value))
					continue;
				if (!string.IsNullOrWhiteSpace(result.ToString()))
					result.Append(".");
				result.AppendFormat("{0}", value);
			}
			return result.ToString();
		}

		/// <summary>
		/// Leaves the name parts and FileName null and the column list empty.
		/// </summary>
		public SQLInsertStatement() => ID = Guid.NewGuid();

		public SQLInsertStatement(
			string server,
			string database,
			string schema,
			string table,
			SQLTableColumn[] columns,
			string scriptFileName,
			int row,
			int column)
		{
			ID = Guid.NewGuid();
			Server = server;
			Database = database;
			Schema = schema;
			Table = table;
			if (columns == null)
				throw new ArgumentNullException("Columns are not initialized.");
			m_Columns.AddRange(columns);
			FileName = scriptFileName;
			Row = row;
			Column = column;
		}

		/// <summary>
		/// The field initializer runs before either constructor body, so AddRange always has a list
		/// to add to.
		/// </summary>
		private List<SQLTableColumn> m_Columns = new List<SQLTableColumn>();
	}
}

/*
 * Describes a four-column result set of schema ids and names with their principal ids and names,
 * in three forms that share one column order. The forms are MetadataColumn descriptors built per
 * instance, an empty typed DataTable from CreateDataTable, and query text read by GetQuery from an
 * embedded resource in the assembly holding Scripting. GetQuery(string) narrows that query to one
 * schema by appending a WHERE clause. The static methods keep no state and build each result anew.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Scripting.Metadata
{
	public class Schemas2005
	{
		internal const string TABLE_NAME = "Schemas2005";
		internal const string FILE_NAME = "schemas2005.sql";

		/// <summary>
		/// Each ordinal equals the column's index in columns and its position in the
		/// CreateDataTable table, so reordering one means reordering all three.
		/// </summary>
		internal const int SCHEMA_ID = 0;
		internal const int SCHEMA_NAME = 1;
		internal const int PRINCIPAL_ID = 2;
		internal const int PRINCIPAL_NAME = 3;

		private readonly MetadataColumn[] columns;

		public System.Collections.ObjectModel.ReadOnlyCollection<MetadataColumn> Columns
		{
			// Returns a read-only wrapper over the same array on each call, so callers can read
			// the descriptors but cannot replace them.
			get { return Array.AsReadOnly(columns); }
		}

		public Schemas2005()
		{
			columns = new MetadataColumn[4];
			columns[0] = new MetadataColumn(SCHEMA_ID, "schema_id", typeof(int));
			columns[1] = new MetadataColumn(SCHEMA_NAME, "schema_name", typeof(string));
			columns[2] = new MetadataColumn(PRINCIPAL_ID, "principal_id", typeof(int));
			columns[3] = new MetadataColumn(PRINCIPAL_NAME, "principal_name", typeof(string));
		}

		public static System.Data.DataTable CreateDataTable()
		{
			System.Data.DataTable table = new System.Data.DataTable(TABLE_NAME);

			table.Columns.Add("schema_id", Type.GetType("System.Int32"));
			table.Columns.Add("schema_name", Type.GetType("System.String"));
			table.Columns.Add("principal_id", Type.GetType("System.Int32"));
			table.Columns.Add("principal_name", Type.GetType("System.String"));

			return table;
		}

		public static string GetQuery()
		{
			// If the resource name is not found, GetManifestResourceStream returns null and the
			// StreamReader constructor throws.
			System.IO.StreamReader sr = new System.IO.StreamReader(System.Reflection.Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.schemas2005.sql"));
			string scriptText = sr.ReadToEnd();
			sr.Close();

			return scriptText;
		}

		public static string GetQuery(string id)
		{
			// Parsing first means only an integer reaches the SQL text, and null, non-numeric or
			// out-of-range input throws instead. For example " 12" yields the script, a line break
			// and WHERE t1.schema_id=12.
			int schemaId = int.Parse(id, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.schema_id={1}", GetQuery(), schemaId);
		}
	}
}

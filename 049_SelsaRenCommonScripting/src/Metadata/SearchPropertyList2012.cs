/*
 * Describes the five-column result set of search property lists: id, name, create date, and the
 * owning principal's id and name. It comes as MetadataColumn descriptors, as an empty typed
 * DataTable, and as query text read from an embedded resource in the assembly holding Scripting.
 * GetQuery(string) reuses GetQuery() and appends a WHERE clause on property_list_id, so the script
 * must end where such a clause can follow. All three forms keep the same column order.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Scripting.Metadata
{
	public class SearchPropertyList2012
	{
		public const string TABLE_NAME = "SearchPropertyList2012";
		public const string FILE_NAME = "search_property_list2012.sql";
		/// <summary>
		/// Each ordinal equals the column's index in columns and its position in the
		/// CreateDataTable table.
		/// </summary>
		internal const int ID = 0;
		internal const int NAME = 1;
		internal const int CREATE_DATE = 2;
		internal const int PRINCIPAL_ID = 3;
		internal const int PRINCIPAL_NAME = 4;

		private readonly MetadataColumn[] columns;

		public System.Collections.ObjectModel.ReadOnlyCollection<MetadataColumn> Columns
		{
			get { return Array.AsReadOnly(columns); }
		}

		public SearchPropertyList2012()
		{
			columns = new MetadataColumn[5];
			// The constructor writes the positions as literals 0 to 4, which equal ID through
			// PRINCIPAL_NAME, so changing a constant needs the matching literal changed too.
			columns[0] = new MetadataColumn(0, "id", typeof(int));
			columns[1] = new MetadataColumn(1, "name", typeof(string));
			columns[2] = new MetadataColumn(2, "create_date", typeof(DateTime));
			columns[3] = new MetadataColumn(3, "principal_id", typeof(int));
			columns[4] = new MetadataColumn(4, "principal_name", typeof(string));
		}

		public static System.Data.DataTable CreateDataTable()
		{
			System.Data.DataTable table = new System.Data.DataTable(TABLE_NAME);

			table.Columns.Add("id", typeof(int));
			table.Columns.Add("name", typeof(string));
			table.Columns.Add("create_date", typeof(DateTime));
			table.Columns.Add("principal_id", typeof(int));
			table.Columns.Add("principal_name", typeof(string));

			return table;
		}

		public static string GetQuery()
		{
			// If the resource name is not found, the stream is null and the StreamReader
			// constructor throws.
			System.IO.StreamReader sr = new System.IO.StreamReader(System.Reflection.Assembly.GetAssembly(typeof(Scripting)).
				GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2012.search_property_list2012.sql"));
			string scriptText = sr.ReadToEnd();
			sr.Close();

			return scriptText;
		}

		public static string GetQuery(string id)
		{
			// Only a parsed integer reaches the SQL text. "-3" gives WHERE t1.property_list_id
			// =-3, "abc" throws FormatException, and "3000000000" throws OverflowException.
			int propertyListId = int.Parse(id, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
			return string.Format(System.Globalization.CultureInfo.InvariantCulture,
				"{0}\r\nWHERE t1.property_list_id ={1}", GetQuery(), propertyListId);
		}
	}
}

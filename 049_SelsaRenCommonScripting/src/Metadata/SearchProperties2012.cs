/*
 * Describes the six-column result set of search properties, which are parent id, id, name, guid,
 * int id and description. The same column order is used by the MetadataColumn descriptors built
 * per instance, by the empty typed DataTable from CreateDataTable, and by the query text read from
 * an embedded resource in the assembly holding Scripting. No overload here narrows the query to a
 * single id. The static methods keep no state and build their results on each call.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Scripting.Metadata
{
	public class SearchProperties2012
	{
		public const string TABLE_NAME = "SearchProperties2012";
		public const string FILE_NAME = "search_properties2012.sql";

		/// <summary>
		/// Ordinals 0 to 5 match the array index used in the constructor and the column order in
		/// CreateDataTable, so moving one column means moving it in all three.
		/// </summary>
		internal const int PARENT_ID = 0;
		internal const int ID = 1;
		internal const int NAME = 2;
		internal const int GUID = 3;
		internal const int INT_ID = 4;
		internal const int DESCRIPTION = 5;

		private readonly MetadataColumn[] columns;

		public System.Collections.ObjectModel.ReadOnlyCollection<MetadataColumn> Columns
		{
			get { return Array.AsReadOnly(columns); }
		}

		public SearchProperties2012()
		{
			columns = new MetadataColumn[6];
			columns[0] = new MetadataColumn(PARENT_ID, "parent_id", typeof(int));
			columns[1] = new MetadataColumn(ID, "id", typeof(int));
			columns[2] = new MetadataColumn(NAME, "name", typeof(string));
			columns[3] = new MetadataColumn(GUID, "guid", typeof(Guid));
			columns[4] = new MetadataColumn(INT_ID, "int_id", typeof(int));
			columns[5] = new MetadataColumn(DESCRIPTION, "description", typeof(string));
		}

		public static System.Data.DataTable CreateDataTable()
		{
			// This table is named TABLE_NAME, so a lookup by TABLE_NAME finds
			// this table by name.
			System.Data.DataTable table = new System.Data.DataTable(TABLE_NAME);

			table.Columns.Add("parent_id", typeof(int));
			table.Columns.Add("id", typeof(int));
			table.Columns.Add("name", typeof(string));
			table.Columns.Add("guid", typeof(Guid));
			table.Columns.Add("int_id", typeof(int));
			table.Columns.Add("description", typeof(string));

			return table;
		}

		public static string GetQuery()
		{
			// The literal resource name repeats FILE_NAME, so a renamed script needs both changed.
			// A name that is not found gives a null stream, and the reader constructor then
			// throws.
			System.IO.StreamReader sr = new System.IO.StreamReader(System.Reflection.Assembly.GetAssembly(typeof(Scripting)).
				GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2012.search_properties2012.sql"));
			string scriptText = sr.ReadToEnd();
			sr.Close();

			return scriptText;
		}
	}
}

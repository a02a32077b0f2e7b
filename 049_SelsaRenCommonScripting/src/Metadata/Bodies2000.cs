/*
 * Describes the result set of a SQL Server 2000 query over object bodies, where an object's text
 * can span several rows identified by number and colid. It provides the embedded SQL and a
 * matching empty DataTable. The class offers only GetQuery, with no by-id variant.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// Bodies2000 class
	/// </summary>
	public class Bodies2000
	{
		internal const string TABLE_NAME = "Bodies2000";
		internal const string FILE_NAME = "bodies2000.sql";

		/// <summary>
		/// Ordinals 0 to 4 index both the columns array and the DataTable columns.
		/// </summary>
		internal const int OBJECT_ID = 0;
		internal const int NUMBER = 1;
		internal const int COLID = 2;
		internal const int ENCRYPTED = 3;
		internal const int TEXT = 4;

		private readonly MetadataColumn[] columns;

		public ReadOnlyCollection<MetadataColumn> Columns { get { return Array.AsReadOnly(this.columns); } }

		public Bodies2000()
		{
			columns = new MetadataColumn[5];

			columns[OBJECT_ID] = new MetadataColumn(OBJECT_ID, "object_id", typeof(int));
			// number and colid are Int16, declared the same way in CreateDataTable.
			columns[NUMBER] = new MetadataColumn(NUMBER, "number", typeof(short));
			columns[COLID] = new MetadataColumn(COLID, "colid", typeof(short));
			columns[ENCRYPTED] = new MetadataColumn(ENCRYPTED, "encrypted", typeof(bool));
			columns[TEXT] = new MetadataColumn(TEXT, "text", typeof(string));
		}

		/// <summary>
		/// Create a new data table and seta their columns and types
		/// </summary>
		/// <returns></returns>
		public static DataTable CreateDataTable()
		{
			// A new empty table on each call, with columns in ordinal order.
			var dt = new DataTable(TABLE_NAME)
			{
				Columns =
				{
					{ "object_id", Type.GetType("System.Int32") },
					{ "number", Type.GetType("System.Int16") },
					{ "colid", Type.GetType("System.Int16") },
					{ "encrypted", Type.GetType("System.Boolean") },
					{ "text", Type.GetType("System.String") }
				}
			};

			return dt;
		}

		/// <summary>
		/// Pulls bodies2000.sql from manifest
		/// </summary>
		/// <returns></returns>
		public static string GetQuery()
		{
			var assembly = Assembly.GetAssembly(typeof(Scripting));

			// This script sits in the Queries folder, not in a version-named folder like the 2005
			// and 2008 scripts.
			var resourceStream = assembly.GetManifestResourceStream("SelsaRen.Common.Scripting.Queries.bodies2000.sql");
			var reader = new StreamReader(resourceStream);
			var data = reader.ReadToEnd();
			reader.Close();

			return data;
		}
	}
}

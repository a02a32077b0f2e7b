using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// Column layout and query for DDL triggers, read from the Queries2005 resources.
	/// </summary>
	public class DdlTriggers2005
	{
		internal const string TABLE_NAME = "DdlTriggers2005";
		internal const string FILE_NAME = "ddl_triggers2005.sql";

		//COLUMNS
		internal const int TRIGGER_ID = 0;
		/// <summary>
		/// Each index is both the array slot and the DataTable column position.
		/// </summary>
		internal const int TRIGGER_NAME = 1;
		internal const int IS_DISABLED = 2;
		internal const int TRIGGER_TYPE = 3;
		internal const int DEFINITION = 4;
		internal const int IS_ANSI_NULLS_ON = 5;
		internal const int IS_QUOTED_IDENTIFIERS_ON = 6;
		internal const int IS_SYSTEM_OBJECT = 7;

		private readonly MetadataColumn[] columns;

		/// <summary>
		/// Returns list of 'DdlTriggers2005' metadata columns
		/// </summary>
		public ReadOnlyCollection<MetadataColumn> Columns
		{
			get { return Array.AsReadOnly(this.columns); }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DdlTriggers2005"/> class.
		/// </summary>
		public DdlTriggers2005()
		{
			// Eight slots, one for each index constant from 0 to 7.
			this.columns = new MetadataColumn[8];
			this.columns[DdlTriggers2005.TRIGGER_ID] = new MetadataColumn(DdlTriggers2005.TRIGGER_ID, "trigger_id", typeof(int));
			this.columns[DdlTriggers2005.TRIGGER_NAME] = new MetadataColumn(DdlTriggers2005.TRIGGER_NAME, "trigger_name", typeof(string));
			this.columns[DdlTriggers2005.IS_DISABLED] = new MetadataColumn(DdlTriggers2005.IS_DISABLED, "is_disabled", typeof(bool));
			this.columns[DdlTriggers2005.TRIGGER_TYPE] = new MetadataColumn(DdlTriggers2005.TRIGGER_TYPE, "trigger_type", typeof(string));
			this.columns[DdlTriggers2005.DEFINITION] = new MetadataColumn(DdlTriggers2005.DEFINITION, "definition", typeof(string));
			this.columns[DdlTriggers2005.IS_ANSI_NULLS_ON] = new MetadataColumn(DdlTriggers2005.IS_ANSI_NULLS_ON, "is_ansi_nulls_on", typeof(bool));
			this.columns[DdlTriggers2005.IS_QUOTED_IDENTIFIERS_ON] = new MetadataColumn(DdlTriggers2005.IS_QUOTED_IDENTIFIERS_ON, "is_quoted_identifiers_on", typeof(bool));
			this.columns[DdlTriggers2005.IS_SYSTEM_OBJECT] = new MetadataColumn(DdlTriggers2005.IS_SYSTEM_OBJECT, "is_system_object", typeof(bool));
		}

		/// <summary>
		/// Creates a new empty instance of <see cref="T:System.Data.DataTable"/> with 'DdlTriggers2005' columns
		/// </summary>
		/// <returns></returns>
		public static DataTable CreateDataTable()
		{
			// Must list the same names and types, in the same order, as the constructor.
			return new DataTable(DdlTriggers2005.TABLE_NAME)
			{
				Columns =
				{
					{ "trigger_id", typeof(Int32) },
					{ "trigger_name", typeof(string) },
					{ "is_disabled", typeof(bool) },
					{ "trigger_type", typeof(string) },
					{ "definition", typeof(string) },
					{ "is_ansi_nulls_on", typeof(bool) },
					{ "is_quoted_identifiers_on", typeof(bool) },
					{ "is_system_object", typeof(bool) }
				}
			};
		}

		/// <summary>
		/// Returns 'DdlTriggers2005' SQL statement
		/// </summary>
		/// <returns></returns>
		public static string GetQuery()
		{
			// The resource name includes the Queries2005 folder, not just FILE_NAME.
			StreamReader reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.ddl_triggers2005.sql"));
			string query = reader.ReadToEnd();
			reader.Close();
			return query;
		}

		/// <summary>
		/// Returns 'DdlTriggers2005' SQL statement
		/// </summary>
		/// <returns></returns>
		public static string GetQuery(string id)
		{
			// Adds an AND clause, so the embedded query must already end with a WHERE clause. The
			// id text is parsed as an integer before it goes into the SQL.
			return String.Format(CultureInfo.InvariantCulture, "{0}\r\nAND t1.object_id={1}", DdlTriggers2005.GetQuery(), int.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture));
		}
	}
}

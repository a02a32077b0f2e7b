/*
 * Describes the ten-column row shape for external data sources and supplies the SQL that reads
 * them. The constants are ordinals shared by the constructor's array and the DataTable from
 * CreateDataTable. That table lists the same names and types in the same order but is written out
 * separately, so edits must be made in both places. GetQuery returns the embedded script
 * unchanged, and the id overloads append a WHERE on t1.data_source_id.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Data;
using System.Globalization;
using System.IO;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// List of external data sources.
    /// </summary>
	public class ExternalDataSources2016
	{
		public const string TABLE_NAME = "ExternalDataSources2016";
		public const string FILE_NAME = "external_data_sources2016.sql";

		internal const int DATA_SOURCE_ID = 0;
		internal const int NAME = 1;
		internal const int LOCATION = 2;
		internal const int TYPE_DESC = 3;
		internal const int TYPE = 4;
		internal const int RESOURCE_MANAGER_LOCATION = 5;
		internal const int CREDENTIAL_ID = 6;
		internal const int CREDENTIAL_NAME = 7;
		internal const int DATABASE_NAME = 8;
		internal const int SHARD_MAP_NAME = 9;

		private readonly MetadataColumn[] columns;
		public ReadOnlyCollection<MetadataColumn> Columns { get => Array.AsReadOnly(columns); }
        public ExternalDataSources2016()
		{
			// Ten slots cover ordinals 0 through 9. Each slot is assigned through its constant, so
			// a new column needs a larger array.
			columns = new MetadataColumn[10];
			columns[DATA_SOURCE_ID] = new MetadataColumn(DATA_SOURCE_ID, "data_source_id", typeof(Int32));
			columns[NAME] = new MetadataColumn(NAME, "name", typeof(String));
			columns[LOCATION] = new MetadataColumn(LOCATION, "location", typeof(String));
			columns[TYPE_DESC] = new MetadataColumn(TYPE_DESC, "type_desc", typeof(String));
			columns[TYPE] = new MetadataColumn(TYPE, "type", typeof(Int32));
			columns[RESOURCE_MANAGER_LOCATION] = new MetadataColumn(RESOURCE_MANAGER_LOCATION, "resource_manager_location", typeof(String));
			columns[CREDENTIAL_ID] = new MetadataColumn(CREDENTIAL_ID, "credential_id", typeof(Int32));
			columns[CREDENTIAL_NAME] = new MetadataColumn(CREDENTIAL_NAME, "credential_name", typeof(String));
			columns[DATABASE_NAME] = new MetadataColumn(DATABASE_NAME, "database_name", typeof(String));
			columns[SHARD_MAP_NAME] = new MetadataColumn(SHARD_MAP_NAME, "shard_map_name", typeof(String));
		}

        /// <summary>
        /// Returns an empty table named TABLE_NAME whose column positions equal the constants, so
        /// rows can be filled by ordinal.
        /// </summary>
        public static DataTable CreateDataTable()
		{
			return new DataTable(TABLE_NAME)
			{
				Columns =
				{
					{ "data_source_id", typeof(Int32) },
					{ "name", typeof(String)},
					{ "location", typeof(String)},
					{ "type_desc", typeof(String)},
					{ "type", typeof(Int32)},
					{ "resource_manager_location", typeof(String)},
					{ "credential_id", typeof(Int32)},
					{ "credential_name", typeof(String)},
					{ "database_name", typeof(String)},
					{ "shard_map_name", typeof(String)}
				}
			};
		}
		public static string GetQuery()
		{
			var reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2016.external_data_sources2016.sql"));
			var result = reader.ReadToEnd();
			reader.Close();
			return result;
		}
		/// <summary>
		/// int.Parse throws FormatException for text that is not an invariant integer and
		/// OverflowException for a value outside Int32. The reparsed number is what reaches the
		/// SQL, so " 12" yields a CRLF followed by "WHERE t1.data_source_id=12".
		/// </summary>
		internal static string GetQuery(string id)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.data_source_id={1}", GetQuery(), int.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture));
		}
		/// <summary>
		/// Converts the integer to text and reuses the parsing overload.
		/// </summary>
		internal static string GetQuery(Int32 id)
		{
			return GetQuery(id.ToString());
		}
	}
}

/*
 * Describes the result set of a SQL Server 2008 table-columns metadata query, and supplies both
 * the query text and an empty DataTable to receive it. Integer constants fix each column's
 * ordinal. The constructor uses them to fill a MetadataColumn array exposed read-only through
 * Columns, while CreateDataTable declares the same 37 columns with matching names and CLR types in
 * the same order. GetQuery and GetQueryById read embedded SQL scripts from the assembly that
 * defines Scripting and rewrite sys.columns to sys.all_columns; GetQueryById then formats an id
 * into the script. The constants, the array and the DataTable layout must change together.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// AllTableColumns2008 class
	/// </summary>
	public class AllTableColumns2008
	{
		/// <summary>
		/// Used as the name of every DataTable that CreateDataTable returns.
		/// </summary>
		internal const string TABLE_NAME = "TableColumns2008";
		/// <summary>
		/// Matches the last segment of the resource name that GetQuery loads, under the Queries2008
		/// folder.
		/// </summary>
		internal const string FILE_NAME = "table_columns2008.sql";

		/// <summary>
		/// Each ordinal is both the slot in the columns array and the position of the same column
		/// in CreateDataTable, so inserting a column means renumbering every later constant and
		/// both lists.
		/// </summary>
		internal const int TABLE_ID = 0;
		internal const int COLUMN_ID = 1;
		internal const int COLUMN_NAME = 2;
		internal const int USER_TYPE_ID = 3;
		internal const int USER_TYPE_NAME = 4;
		internal const int NATIVE_TYPE_ID = 5;
		internal const int NATIVE_TYPE_NAME = 6;
		internal const int COLLATION_NAME = 7;
		internal const int COLUMN_PRECISION = 8;
		internal const int COLUMN_SCALE = 9;
		internal const int IS_NULLABLE = 10;
		internal const int IS_IDENTITY = 11;
		/// <summary>
		/// This flag, IS_IDENTITY_NOT_FOR_REPLICATION and IS_ANSI_PADDING_ON are typed int rather
		/// than bool, unlike is_identity, so code reading them must compare values instead of
		/// casting to bool.
		/// </summary>
		internal const int IS_IDENTITY_column = 12;
		internal const int IS_IDENTITY_NOT_FOR_REPLICATION = 13;
		internal const int IDENTITY_SEED = 14;
		internal const int IDENTITY_INCREMENT = 15;
		internal const int BOUND_DEFAULT_ID = 16;
		internal const int BOUND_DEFAULT_NAME = 17;
		internal const int BOUND_DEFAULT_OWNER_NAME = 18;
		internal const int BOUND_RULE_ID = 19;
		internal const int BOUND_RULE_NAME = 20;
		internal const int BOUND_RULE_OWNER_NAME = 21;
		internal const int MAX_LENGTH = 22;
		internal const int IS_ROWGUIDCOL = 23;
		internal const int IS_FILESTREAM = 24;
		internal const int IS_REPLICATED = 25;
		internal const int IS_NON_SQL_SUBSCRIBED = 26;
		internal const int IS_MERGE_PUBLISHED = 27;
		internal const int IS_DTS_REPLICATED = 28;
		internal const int IS_XML_DOCUMENT = 29;
		internal const int XML_COLLECTION_ID = 30;
		internal const int COMPUTED_DEFINITION = 31;
		internal const int USES_DATABASE_COLLATION = 32;
		internal const int IS_PERSISTED = 33;
		internal const int IS_ANSI_PADDING_ON = 34;
		internal const int IS_SPARSE = 35;
		/// <summary>
		/// The highest ordinal is 36, which is why the constructor allocates 37 slots; a new column
		/// at 37 would need an array of 38.
		/// </summary>
		internal const int IS_COLUMN_SET = 36;

		/// <summary>
		/// Filled once by the constructor and never reassigned, indexed by the ordinal constants
		/// above.
		/// </summary>
		private readonly MetadataColumn[] columns;

		/// <summary>
		/// Array.AsReadOnly wraps the array, building a new wrapper on each call, so callers cannot
		/// replace entries in the array.
		/// </summary>
		public ReadOnlyCollection<MetadataColumn> Columns { get { return Array.AsReadOnly(this.columns); } }

		/// <summary>
		/// Builds the column descriptions one by one, so any slot left unassigned here would stay
		/// null in Columns.
		/// </summary>
		public AllTableColumns2008()
		{
			// Size equals the last ordinal plus one (36 + 1 = 37).
			columns = new MetadataColumn[37];

			// Each MetadataColumn is given its own ordinal, so the descriptor carries the same
			// position it occupies in the array.
			columns[TABLE_ID] = new MetadataColumn(TABLE_ID, "table_id", typeof(int));
			columns[COLUMN_ID] = new MetadataColumn(COLUMN_ID, "column_id", typeof(int));
			columns[COLUMN_NAME] = new MetadataColumn(COLUMN_NAME, "column_name", typeof(string));
			columns[USER_TYPE_ID] = new MetadataColumn(USER_TYPE_ID, "user_type_id", typeof(int));
			columns[USER_TYPE_NAME] = new MetadataColumn(USER_TYPE_NAME, "user_type_name", typeof(string));
			// Byte here must agree with System.Byte in CreateDataTable; a mismatch would leave
			// descriptor and table disagreeing on the type.
			columns[NATIVE_TYPE_ID] = new MetadataColumn(NATIVE_TYPE_ID, "native_type_id", typeof(byte));
			columns[NATIVE_TYPE_NAME] = new MetadataColumn(NATIVE_TYPE_NAME, "native_type_name", typeof(string));
			columns[COLLATION_NAME] = new MetadataColumn(COLLATION_NAME, "collation_name", typeof(string));
			columns[COLUMN_PRECISION] = new MetadataColumn(COLUMN_PRECISION, "column_precision", typeof(byte));
			columns[COLUMN_SCALE] = new MetadataColumn(COLUMN_SCALE, "column_scale", typeof(byte));
			columns[IS_NULLABLE] = new MetadataColumn(IS_NULLABLE, "is_nullable", typeof(bool));
			columns[IS_IDENTITY] = new MetadataColumn(IS_IDENTITY, "is_identity", typeof(bool));
			columns[IS_IDENTITY_column] = new MetadataColumn(IS_IDENTITY_column, "is_identity_column", typeof(int));
			columns[IS_IDENTITY_NOT_FOR_REPLICATION] = new MetadataColumn(IS_IDENTITY_NOT_FOR_REPLICATION, "is_identity_not_for_replication", typeof(int));
			columns[IDENTITY_SEED] = new MetadataColumn(IDENTITY_SEED, "identity_seed", typeof(int));
			columns[IDENTITY_INCREMENT] = new MetadataColumn(IDENTITY_INCREMENT, "identity_increment", typeof(int));
			columns[BOUND_DEFAULT_ID] = new MetadataColumn(BOUND_DEFAULT_ID, "bound_default_id", typeof(int));
			columns[BOUND_DEFAULT_NAME] = new MetadataColumn(BOUND_DEFAULT_NAME, "bound_default_name", typeof(string));
			columns[BOUND_DEFAULT_OWNER_NAME] = new MetadataColumn(BOUND_DEFAULT_OWNER_NAME, "bound_default_owner_name", typeof(string));
			columns[BOUND_RULE_ID] = new MetadataColumn(BOUND_RULE_ID, "bound_rule_id", typeof(int));
			columns[BOUND_RULE_NAME] = new MetadataColumn(BOUND_RULE_NAME, "bound_rule_name", typeof(string));
			columns[BOUND_RULE_OWNER_NAME] = new MetadataColumn(BOUND_RULE_OWNER_NAME, "bound_rule_owner_name", typeof(string));
			// max_length is Int16 in both places, not int like the other numeric columns.
			columns[MAX_LENGTH] = new MetadataColumn(MAX_LENGTH, "max_length", typeof(short));
			columns[IS_ROWGUIDCOL] = new MetadataColumn(IS_ROWGUIDCOL, "is_rowguidcol", typeof(bool));
			columns[IS_FILESTREAM] = new MetadataColumn(IS_FILESTREAM, "is_filestream", typeof(bool));
			columns[IS_REPLICATED] = new MetadataColumn(IS_REPLICATED, "is_replicated", typeof(bool));
			columns[IS_NON_SQL_SUBSCRIBED] = new MetadataColumn(IS_NON_SQL_SUBSCRIBED, "is_non_sql_subscribed", typeof(bool));
			columns[IS_MERGE_PUBLISHED] = new MetadataColumn(IS_MERGE_PUBLISHED, "is_merge_published", typeof(bool));
			columns[IS_DTS_REPLICATED] = new MetadataColumn(IS_DTS_REPLICATED, "is_dts_replicated", typeof(bool));
			columns[IS_XML_DOCUMENT] = new MetadataColumn(IS_XML_DOCUMENT, "is_xml_document", typeof(bool));
			columns[XML_COLLECTION_ID] = new MetadataColumn(XML_COLLECTION_ID, "xml_collection_id", typeof(int));
			columns[COMPUTED_DEFINITION] = new MetadataColumn(COMPUTED_DEFINITION, "computed_definition", typeof(string));
			columns[USES_DATABASE_COLLATION] = new MetadataColumn(USES_DATABASE_COLLATION, "uses_database_collation", typeof(bool));
			columns[IS_PERSISTED] = new MetadataColumn(IS_PERSISTED, "is_persisted", typeof(bool));
			columns[IS_ANSI_PADDING_ON] = new MetadataColumn(IS_ANSI_PADDING_ON, "is_ansi_padding_on", typeof(int));
			columns[IS_SPARSE] = new MetadataColumn(IS_SPARSE, "is_sparse", typeof(bool));
			columns[IS_COLUMN_SET] = new MetadataColumn(IS_COLUMN_SET, "is_column_set", typeof(bool));
		}

		/// <summary>
		/// Create a new data table and seta their columns and types
		/// </summary>
		/// <returns></returns>
		public static DataTable CreateDataTable()
		{
			// Builds a fresh, empty table on each call, adding columns in ordinal order so that
			// positions match the constants.
			var dt = new DataTable(TABLE_NAME)
			{
				Columns =
				{
					{ "table_id", Type.GetType("System.Int32") },
					{ "column_id", Type.GetType("System.Int32") },
					{ "column_name", Type.GetType("System.String") },
					{ "user_type_id", Type.GetType("System.Int32") },
					{ "user_type_name", Type.GetType("System.String") },
					{ "native_type_id", Type.GetType("System.Byte") },
					{ "native_type_name", Type.GetType("System.String") },
					{ "collation_name", Type.GetType("System.String") },
					{ "column_precision", Type.GetType("System.Byte") },
					{ "column_scale", Type.GetType("System.Byte") },
					{ "is_nullable", Type.GetType("System.Boolean") },
					{ "is_identity", Type.GetType("System.Boolean") },
					{ "is_identity_column", Type.GetType("System.Int32") },
					{ "is_identity_not_for_replication", Type.GetType("System.Int32") },
					{ "identity_seed", Type.GetType("System.Int32") },
					{ "identity_increment", Type.GetType("System.Int32") },
					{ "bound_default_id", Type.GetType("System.Int32") },
					{ "bound_default_name", Type.GetType("System.String") },
					{ "bound_default_owner_name", Type.GetType("System.String") },
					{ "bound_rule_id", Type.GetType("System.Int32") },
					{ "bound_rule_name", Type.GetType("System.String") },
					{ "bound_rule_owner_name", Type.GetType("System.String") },
					{ "max_length", Type.GetType("System.Int16") },
					{ "is_rowguidcol", Type.GetType("System.Boolean") },
					{ "is_filestream", Type.GetType("System.Boolean") },
					{ "is_replicated", Type.GetType("System.Boolean") },
					{ "is_non_sql_subscribed", Type.GetType("System.Boolean") },
					{ "is_merge_published", Type.GetType("System.Boolean") },
					{ "is_dts_replicated", Type.GetType("System.Boolean") },
					{ "is_xml_document", Type.GetType("System.Boolean") },
					{ "xml_collection_id", Type.GetType("System.Int32") },
					{ "computed_definition", Type.GetType("System.String") },
					{ "uses_database_collation", Type.GetType("System.Boolean") },
					{ "is_persisted", Type.GetType("System.Boolean") },
					{ "is_ansi_padding_on", Type.GetType("System.Int32") },
					{ "is_sparse", Type.GetType("System.Boolean") },
					{ "is_column_set", Type.GetType("System.Boolean") }
				}
			};

			// The table has no rows; callers fill it from the query's results.
			return dt;
		}

		/// <summary>
		/// Pulls table_columns2008.sql from manifest
		/// </summary>
		/// <returns></returns>
		public static string GetQuery()
		{
			// The scripts are embedded resources of the assembly that defines Scripting, so they
			// are looked up there rather than in the calling assembly.
			var assembly = Assembly.GetAssembly(typeof(Scripting));

			// If the name matches no embedded resource, this returns null and the StreamReader
			// constructor throws ArgumentNullException.
			var resourceStream = assembly.GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2008.table_columns2008.sql");
			var reader = new StreamReader(resourceStream);
			var data = reader.ReadToEnd();
			// Every occurrence of the text sys.columns in the script becomes sys.all_columns, so
			// the shipped script reads from the catalog view that also lists columns of system
			// objects.
			data = data.Replace("sys.columns", "sys.all_columns");
			// The reader is closed only after the whole script has been read into data.
			reader.Close();

			return data;
		}

		/// <summary>
		/// Loads a separate by-id script, applies the same catalog-view rewrite, and uses the
		/// script itself as the format string.
		/// </summary>
		internal static string GetQueryById(int id)
		{
			var assembly = Assembly.GetAssembly(typeof(Scripting));

			// A different resource from GetQuery; it must carry its own {0} placeholder for the
			// id.
			var resourceStream = assembly.GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2008.table_columns_by_id2008.sql");
			var reader = new StreamReader(resourceStream);
			var data = reader.ReadToEnd();
			// The rewrite runs before formatting, so it touches only the script text and never the
			// inserted id.
			data = data.Replace("sys.columns", "sys.all_columns");
			reader.Close();

			// The whole script is a composite format string. For id 42, every {0} becomes 42,
			// invariant culture keeps the digits plain, and any literal brace in the script must
			// be doubled or Format throws FormatException.
			return string.Format(CultureInfo.InvariantCulture, data, id);
		}
	}
}

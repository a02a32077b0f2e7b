/*
 * Describes the 44-column row shape of the 2016 table-column metadata and supplies the SQL that
 * reads it. The integer constants are ordinals shared by the columns array built in the
 * constructor and the DataTable returned by CreateDataTable. Those two are written out separately,
 * so names, types and order must be kept in step by hand. GetQuery and GetQueryById each load an
 * embedded script and rewrite every sys.columns reference to sys.all_columns before returning it.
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
    /// List of table columns.
    /// </summary>
	public class AllTableColumns2016
	{
		/// <summary>
		/// Name given to the DataTable that CreateDataTable builds; FILE_NAME matches the last
		/// segment of the resource name GetQuery loads.
		/// </summary>
		internal const string TABLE_NAME = "TableColumns2016";
		internal const string FILE_NAME = "table_columns2016.sql";

		//indexes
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
		/// IS_IDENTITY_column and IS_IDENTITY_NOT_FOR_REPLICATION are typed Int32 in both column
		/// lists, unlike the Boolean IS_IDENTITY beside them, so readers must unbox them as int.
		/// </summary>
		internal const int IS_IDENTITY_column = 12;
		internal const int IS_IDENTITY_NOT_FOR_REPLICATION = 13;
		/// <summary>
		/// Seed and increment are held as Int32 in both lists, so a value stored in them must fit
		/// in 32 bits.
		/// </summary>
		internal const int IDENTITY_SEED = 14;
		internal const int IDENTITY_INCREMENT = 15;

		internal const int BOUND_DEFAULT_ID = 16;
		internal const int BOUND_DEFAULT_NAME = 17;
		internal const int BOUND_DEFAULT_OWNER_NAME = 18;

		internal const int BOUND_RULE_ID = 19;
		internal const int BOUND_RULE_NAME = 20;
		internal const int BOUND_RULE_OWNER_NAME = 21;

		/// <summary>
		/// MAX_LENGTH is the only Int16 column in either list.
		/// </summary>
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
		internal const int IS_COLUMN_SET = 36;

		internal const int USER_TYPE_SCHEMA_NAME = 37;
		internal const int XML_COLLECTION_SCHEMA_NAME = 38;
		internal const int XML_COLLECTION_NAME = 39;

		/// <summary>
		/// These are the highest ordinals; 43 is the last index, which is why the constructor
		/// allocates 44 slots.
		/// </summary>
		internal const int IS_MASKED = 40;
		internal const int MASKING_FUNCTION = 41;
		internal const int GENERATED_ALWAYS_TYPE = 42;
		internal const int GENERATED_ALWAYS_TYPE_DESC = 43;


		/// <summary>
		/// Slot i holds the column whose ordinal is i; the constructor assigns every slot from 0
		/// through 43.
		/// </summary>
		private readonly MetadataColumn[] columns;
		/// <summary>
		/// Array.AsReadOnly wraps the array instead of copying it, so callers share the same
		/// MetadataColumn objects but cannot replace a slot.
		/// </summary>
		public ReadOnlyCollection<MetadataColumn> Columns => Array.AsReadOnly(columns);
        public AllTableColumns2016()
		{
			// Size 44 covers ordinals 0 through 43. Adding a column means raising this size,
			// adding a constant and adding the matching entry to CreateDataTable at the same
			// position.
			columns = new MetadataColumn[44];

			// The first ten entries use literal indexes equal to TABLE_ID through COLUMN_SCALE.
			// Each literal must stay equal to its constant, or a lookup by constant lands on a
			// different column.
			columns[0] = new MetadataColumn(0, "table_id", typeof(Int32));
			columns[1] = new MetadataColumn(1, "column_id", typeof(Int32));
			columns[2] = new MetadataColumn(2, "column_name", typeof(String));
			columns[3] = new MetadataColumn(3, "user_type_id", typeof(Int32));
			columns[4] = new MetadataColumn(4, "user_type_name", typeof(String));

			// native_type_id, column_precision and column_scale are Byte here and in
			// CreateDataTable.
			columns[5] = new MetadataColumn(5, "native_type_id", typeof(Byte));
			columns[6] = new MetadataColumn(6, "native_type_name", typeof(String));

			columns[7] = new MetadataColumn(7, "collation_name", typeof(String));

			columns[8] = new MetadataColumn(8, "column_precision", typeof(Byte));
			columns[9] = new MetadataColumn(9, "column_scale", typeof(Byte));

			columns[IS_NULLABLE] = new MetadataColumn(IS_NULLABLE, "is_nullable", typeof(Boolean));
			columns[IS_IDENTITY] = new MetadataColumn(IS_IDENTITY, "is_identity", typeof(Boolean));
			columns[IS_IDENTITY_column] = new MetadataColumn(IS_IDENTITY_column, "is_identity_column", typeof(Int32));
			columns[IS_IDENTITY_NOT_FOR_REPLICATION] = new MetadataColumn(IS_IDENTITY_NOT_FOR_REPLICATION, "is_identity_not_for_replication", typeof(Int32));
			columns[IDENTITY_SEED] = new MetadataColumn(IDENTITY_SEED, "identity_seed", typeof(Int32));
			columns[IDENTITY_INCREMENT] = new MetadataColumn(IDENTITY_INCREMENT, "identity_increment", typeof(Int32));

			columns[BOUND_DEFAULT_ID] = new MetadataColumn(BOUND_DEFAULT_ID, "bound_default_id", typeof(Int32));
			columns[BOUND_DEFAULT_NAME] = new MetadataColumn(BOUND_DEFAULT_NAME, "bound_default_name", typeof(String));
			columns[BOUND_DEFAULT_OWNER_NAME] = new MetadataColumn(BOUND_DEFAULT_OWNER_NAME, "bound_default_owner_name", typeof(String));

			columns[BOUND_RULE_ID] = new MetadataColumn(BOUND_RULE_ID, "bound_rule_id", typeof(Int32));
			columns[BOUND_RULE_NAME] = new MetadataColumn(BOUND_RULE_NAME, "bound_rule_name", typeof(String));
			columns[BOUND_RULE_OWNER_NAME] = new MetadataColumn(BOUND_RULE_OWNER_NAME, "bound_rule_owner_name", typeof(String));
			columns[MAX_LENGTH] = new MetadataColumn(MAX_LENGTH, "max_length", typeof(Int16));
			columns[IS_ROWGUIDCOL] = new MetadataColumn(IS_ROWGUIDCOL, "is_rowguidcol", typeof(Boolean));
			columns[IS_FILESTREAM] = new MetadataColumn(IS_FILESTREAM, "is_filestream", typeof(Boolean));
			columns[IS_REPLICATED] = new MetadataColumn(IS_REPLICATED, "is_replicated", typeof(Boolean));
			columns[IS_NON_SQL_SUBSCRIBED] = new MetadataColumn(IS_NON_SQL_SUBSCRIBED, "is_non_sql_subscribed", typeof(Boolean));
			columns[IS_MERGE_PUBLISHED] = new MetadataColumn(IS_MERGE_PUBLISHED, "is_merge_published", typeof(Boolean));
			columns[IS_DTS_REPLICATED] = new MetadataColumn(IS_DTS_REPLICATED, "is_dts_replicated", typeof(Boolean));
			columns[IS_XML_DOCUMENT] = new MetadataColumn(IS_XML_DOCUMENT, "is_xml_document", typeof(Boolean));
			columns[XML_COLLECTION_ID] = new MetadataColumn(XML_COLLECTION_ID, "xml_collection_id", typeof(Int32));
			columns[COMPUTED_DEFINITION] = new MetadataColumn(COMPUTED_DEFINITION, "computed_definition", typeof(string));
			columns[USES_DATABASE_COLLATION] = new MetadataColumn(USES_DATABASE_COLLATION, "uses_database_collation", typeof(Boolean));
			columns[IS_PERSISTED] = new MetadataColumn(IS_PERSISTED, "is_persisted", typeof(Boolean));
			columns[IS_ANSI_PADDING_ON] = new MetadataColumn(IS_ANSI_PADDING_ON, "is_ansi_padding_on", typeof(Int32));
			columns[IS_SPARSE] = new MetadataColumn(IS_SPARSE, "is_sparse", typeof(Boolean));
			columns[IS_COLUMN_SET] = new MetadataColumn(IS_COLUMN_SET, "is_column_set", typeof(Boolean));
			columns[USER_TYPE_SCHEMA_NAME] = new MetadataColumn(USER_TYPE_SCHEMA_NAME, "user_type_schema_name", typeof(String));
			columns[XML_COLLECTION_SCHEMA_NAME] = new MetadataColumn(XML_COLLECTION_SCHEMA_NAME, "xml_collection_schema_name", typeof(String));
			columns[XML_COLLECTION_NAME] = new MetadataColumn(XML_COLLECTION_NAME, "xml_collection_name", typeof(String));
			columns[IS_MASKED] = new MetadataColumn(IS_MASKED, "is_masked", typeof(Boolean));
			columns[MASKING_FUNCTION] = new MetadataColumn(MASKING_FUNCTION, "masking_function", typeof(String));
		    columns[GENERATED_ALWAYS_TYPE] = new MetadataColumn(GENERATED_ALWAYS_TYPE, "generated_always_type", typeof(byte));
		    columns[GENERATED_ALWAYS_TYPE_DESC] = new MetadataColumn(GENERATED_ALWAYS_TYPE_DESC, "generated_always_type_desc", typeof(string));
        }

        /// <summary>
        /// Returns an empty table whose columns are added in the same order and with the same names
        /// and types as the constructor's array. A column's ordinal in the table therefore equals
        /// its constant here. Type.GetType with a System type name and typeof yield the same Type
        /// objects, so mixing the two styles leaves the schema unchanged.
        /// </summary>
        public static DataTable CreateDataTable()
		{
			return new DataTable(TABLE_NAME)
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
					{ "is_column_set", Type.GetType("System.Boolean") },
					{ "user_type_schema_name", typeof(string)},
					{ "xml_collection_schema_name", typeof(string)},
					{ "xml_collection_name", typeof(string)},
					{ "is_masked", Type.GetType("System.Boolean") },
					{ "masking_function", Type.GetType("System.String") },
					{ "generated_always_type", typeof(Byte)},
					{ "generated_always_type_desc", typeof(string)},
					}
			};
		}
		/// <summary>
		/// Loads the embedded script and rewrites every occurrence of sys.columns to
		/// sys.all_columns, so the query reads the catalog view that also covers columns of system
		/// objects.
		/// </summary>
		public static string GetQuery()
		{
			// If this resource name is not embedded in the assembly, GetManifestResourceStream
			// returns null and the StreamReader constructor throws ArgumentNullException.
			var reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2016.table_columns2016.sql"));
			var result = reader.ReadToEnd().Replace("sys.columns", "sys.all_columns");
			reader.Close();
			return result;
		}
		/// <summary>
		/// Reads a separate by-id script and applies the same sys.all_columns rewrite. It then uses
		/// the script text as a string.Format pattern, so each {0} becomes the id in invariant
		/// form; for example, id 42 gives 42. Any literal brace in that script must be doubled, or
		/// Format throws FormatException.
		/// </summary>
		internal static string GetQueryById(Int32 id)
		{
			var reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2016.table_columns_by_id2016.sql"));
			var buf = reader.ReadToEnd();
			// The rewrite runs before formatting, so the inserted id never passes through Replace.
			buf = buf.Replace("sys.columns", "sys.all_columns");
			reader.Close();
			return string.Format(CultureInfo.InvariantCulture, buf, id);
		}
	}
}

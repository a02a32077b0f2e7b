/*
 * Describes the fixed 40-column shape of the result set returned by the embedded
 * table_columns2008.sql script, and supplies that script text. The integer constants are
 * zero-based ordinals shared by two parallel descriptions of the same columns. One is the
 * MetadataColumn array that the constructor builds. The other is the empty DataTable that
 * CreateDataTable builds, adding the same names in the same order, so one constant addresses the
 * same column in both. GetQuery returns the whole script read from the assembly's manifest
 * resources. GetQueryById instead loads a second, per-table script and substitutes the table id
 * into it. The only instance state is the column array, which is filled once in the constructor
 * and handed out only as a read-only wrapper.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{  
    /// <summary>
    /// Table columns2008 script table definition
    /// </summary>   
    public class TableColumns2008
    {
        /// <summary>
        /// Becomes the TableName of the DataTable that CreateDataTable returns. Each metadata class
        /// in this namespace uses its own name here, so the tables they produce stay
        /// distinguishable.
        /// </summary>
        internal const string TABLE_NAME = "TableColumns2008";
        /// <summary>
        /// GetQuery prefixes this with the Queries2008 resource namespace, giving the manifest
        /// resource name SelsaRen.Common.Scripting.Queries2008.table_columns2008.sql. The resource
        /// must be embedded under exactly that name.
        /// </summary>
        internal const string FILE_NAME = "table_columns2008.sql";

        /// <summary>
        /// Ordinals run from 0 to 39 with no gaps or repeats. Each is both the slot in the columns
        /// array and the position of the same-named column added by CreateDataTable. Inserting or
        /// reordering one means shifting every later constant, the array size and both column lists
        /// together.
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
        internal const int IS_IDENTITY_COLUMN = 12;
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
        internal const int IS_COLUMN_SET = 36;
        internal const int USER_TYPE_SCHEMA_NAME = 37;
        internal const int XML_COLLECTION_SCHEMA_NAME = 38;
        internal const int XML_COLLECTION_NAME = 39;

        /// <summary>
        /// Filled by the constructor at the slot given by each ordinal constant. The readonly
        /// modifier only fixes which array is referenced; its elements could still be reassigned
        /// from inside the class.
        /// </summary>
        private readonly MetadataColumn[] columns;
        public ReadOnlyCollection<MetadataColumn> Columns
        {
            get
            {
                // Array.AsReadOnly wraps the existing array without copying it. Callers see the
                // same MetadataColumn instances but cannot replace slots, and a fresh wrapper
                // object is created on every access.
                return Array.AsReadOnly(this.columns);
            }
        }

        public TableColumns2008()
        {
            // The size 40 is one more than the highest ordinal, XML_COLLECTION_NAME (39). Adding a
            // constant at 40 without enlarging this array makes its assignment throw
            // IndexOutOfRangeException. All 40 slots are assigned below, so none is left null.
            columns = new MetadataColumn[40];
            // Each entry passes its own ordinal as the first argument, so every MetadataColumn
            // carries the same index it is stored under, followed by the result column name and
            // its CLR type.
            columns[TableColumns2008.TABLE_ID] = new MetadataColumn(TableColumns2008.TABLE_ID, "table_id", typeof(System.Int32));
            columns[TableColumns2008.COLUMN_ID] = new MetadataColumn(TableColumns2008.COLUMN_ID, "column_id", typeof(System.Int32));
            columns[TableColumns2008.COLUMN_NAME] = new MetadataColumn(TableColumns2008.COLUMN_NAME, "column_name", typeof(System.String));
            columns[TableColumns2008.USER_TYPE_ID] = new MetadataColumn(TableColumns2008.USER_TYPE_ID, "user_type_id", typeof(System.Int32));
            columns[TableColumns2008.USER_TYPE_NAME] = new MetadataColumn(TableColumns2008.USER_TYPE_NAME, "user_type_name", typeof(System.String));
            columns[TableColumns2008.NATIVE_TYPE_ID] = new MetadataColumn(TableColumns2008.NATIVE_TYPE_ID, "native_type_id", typeof(System.Byte));
            columns[TableColumns2008.NATIVE_TYPE_NAME] = new MetadataColumn(TableColumns2008.NATIVE_TYPE_NAME, "native_type_name", typeof(System.String));
            columns[TableColumns2008.COLLATION_NAME] = new MetadataColumn(TableColumns2008.COLLATION_NAME, "collation_name", typeof(System.String));
            columns[TableColumns2008.COLUMN_PRECISION] = new MetadataColumn(TableColumns2008.COLUMN_PRECISION, "column_precision", typeof(System.Byte));
            columns[TableColumns2008.COLUMN_SCALE] = new MetadataColumn(TableColumns2008.COLUMN_SCALE, "column_scale", typeof(byte));
            columns[TableColumns2008.IS_NULLABLE] = new MetadataColumn(TableColumns2008.IS_NULLABLE, "is_nullable", typeof(System.Boolean));
            columns[TableColumns2008.IS_IDENTITY] = new MetadataColumn(TableColumns2008.IS_IDENTITY, "is_identity", typeof(System.Int32));
            columns[TableColumns2008.IS_IDENTITY_COLUMN] = new MetadataColumn(TableColumns2008.IS_IDENTITY_COLUMN, "is_identity_column", typeof(System.Int32));
            columns[TableColumns2008.IS_IDENTITY_NOT_FOR_REPLICATION] = new MetadataColumn(TableColumns2008.IS_IDENTITY_NOT_FOR_REPLICATION, "is_identity_not_for_replication", typeof(System.Int32));
            // Identity seed and increment are typed decimal, which can hold values outside the
            // Int32 and Int64 ranges, while the id columns around them stay int.
            columns[TableColumns2008.IDENTITY_SEED] = new MetadataColumn(TableColumns2008.IDENTITY_SEED, "identity_seed", typeof(decimal));
            columns[TableColumns2008.IDENTITY_INCREMENT] = new MetadataColumn(TableColumns2008.IDENTITY_INCREMENT, "identity_increment", typeof(decimal));
            columns[TableColumns2008.BOUND_DEFAULT_ID] = new MetadataColumn(TableColumns2008.BOUND_DEFAULT_ID, "bound_default_id", typeof(int));
            columns[TableColumns2008.BOUND_DEFAULT_NAME] = new MetadataColumn(TableColumns2008.BOUND_DEFAULT_NAME, "bound_default_name", typeof(string));
            columns[TableColumns2008.BOUND_DEFAULT_OWNER_NAME] = new MetadataColumn(TableColumns2008.BOUND_DEFAULT_OWNER_NAME, "bound_default_owner_name", typeof(string));
            columns[TableColumns2008.BOUND_RULE_ID] = new MetadataColumn(TableColumns2008.BOUND_RULE_ID, "bound_rule_id", typeof(int));
            columns[TableColumns2008.BOUND_RULE_NAME] = new MetadataColumn(TableColumns2008.BOUND_RULE_NAME, "bound_rule_name", typeof(string));
            columns[TableColumns2008.BOUND_RULE_OWNER_NAME] = new MetadataColumn(TableColumns2008.BOUND_RULE_OWNER_NAME, "bound_rule_owner_name", typeof(string));
            // max_length is typed short here, so a boxed value read from this column unboxes to
            // short, not int.
            columns[TableColumns2008.MAX_LENGTH] = new MetadataColumn(TableColumns2008.MAX_LENGTH, "max_length", typeof(short));
            columns[TableColumns2008.IS_ROWGUIDCOL] = new MetadataColumn(TableColumns2008.IS_ROWGUIDCOL, "is_rowguidcol", typeof(bool));
            columns[TableColumns2008.IS_FILESTREAM] = new MetadataColumn(TableColumns2008.IS_FILESTREAM, "is_filestream", typeof(bool));
            columns[TableColumns2008.IS_REPLICATED] = new MetadataColumn(TableColumns2008.IS_REPLICATED, "is_replicated", typeof(bool));
            columns[TableColumns2008.IS_NON_SQL_SUBSCRIBED] = new MetadataColumn(TableColumns2008.IS_NON_SQL_SUBSCRIBED, "is_non_sql_subscribed", typeof(bool));
            columns[TableColumns2008.IS_MERGE_PUBLISHED] = new MetadataColumn(TableColumns2008.IS_MERGE_PUBLISHED, "is_merge_published", typeof(bool));
            columns[TableColumns2008.IS_DTS_REPLICATED] = new MetadataColumn(TableColumns2008.IS_DTS_REPLICATED, "is_dts_replicated", typeof(bool));
            columns[TableColumns2008.IS_XML_DOCUMENT] = new MetadataColumn(TableColumns2008.IS_XML_DOCUMENT, "is_xml_document", typeof(bool));
            columns[TableColumns2008.XML_COLLECTION_ID] = new MetadataColumn(TableColumns2008.XML_COLLECTION_ID, "xml_collection_id", typeof(int));
            columns[TableColumns2008.COMPUTED_DEFINITION] = new MetadataColumn(TableColumns2008.COMPUTED_DEFINITION, "computed_definition", typeof(string));
            columns[TableColumns2008.USES_DATABASE_COLLATION] = new MetadataColumn(TableColumns2008.USES_DATABASE_COLLATION, "uses_database_collation", typeof(bool));
            columns[TableColumns2008.IS_PERSISTED] = new MetadataColumn(TableColumns2008.IS_PERSISTED, "is_persisted", typeof(bool));
            // Unlike the neighbouring flags, which are bool, this one is typed int, so code
            // reading it has to test a number rather than cast to bool.
            columns[TableColumns2008.IS_ANSI_PADDING_ON] = new MetadataColumn(TableColumns2008.IS_ANSI_PADDING_ON, "is_ansi_padding_on", typeof(int));
            columns[TableColumns2008.IS_SPARSE] = new MetadataColumn(TableColumns2008.IS_SPARSE , "is_sparse", typeof(bool));
            columns[TableColumns2008.IS_COLUMN_SET] = new MetadataColumn(TableColumns2008.IS_COLUMN_SET, "is_column_set", typeof(bool));
            // Ordinals 37 to 39 are the three name columns placed after IS_COLUMN_SET. They
            // complete the array in the same order in which CreateDataTable appends them last.
            columns[TableColumns2008.USER_TYPE_SCHEMA_NAME] = new MetadataColumn(TableColumns2008.USER_TYPE_SCHEMA_NAME,"user_type_schema_name", typeof(string));
            columns[TableColumns2008.XML_COLLECTION_SCHEMA_NAME] = new MetadataColumn(TableColumns2008.XML_COLLECTION_SCHEMA_NAME,"xml_collection_schema_name", typeof(string));
            columns[TableColumns2008.XML_COLLECTION_NAME] = new MetadataColumn(TableColumns2008.XML_COLLECTION_NAME,"xml_collection_name", typeof(string));
        }

        /// <summary>
        /// Returns table columns DataTable schema
        /// </summary>
        public static DataTable CreateDataTable()
        {
            // Produces a table with columns only: no rows, no primary key and no constraints.
            // Columns are added in ordinal order, so Columns[i] of the result is the column whose
            // constant equals i, e.g. Columns[COLUMN_NAME] is column_name at position 2.
            DataTable dtTableColumns = new DataTable(TableColumns2008.TABLE_NAME);
            // Type.GetType with a System type name resolves to the same Type object as typeof. The
            // last three Add calls use typeof directly with the same effect.
            dtTableColumns.Columns.Add("table_id", System.Type.GetType("System.Int32"));
            dtTableColumns.Columns.Add("column_id", System.Type.GetType("System.Int32"));
            dtTableColumns.Columns.Add("column_name", System.Type.GetType("System.String"));
            dtTableColumns.Columns.Add("user_type_id", System.Type.GetType("System.Int32"));
            dtTableColumns.Columns.Add("user_type_name", System.Type.GetType("System.String"));
            dtTableColumns.Columns.Add("native_type_id", System.Type.GetType("System.Byte"));
            dtTableColumns.Columns.Add("native_type_name", System.Type.GetType("System.String"));
            dtTableColumns.Columns.Add("collation_name", System.Type.GetType("System.String"));
            dtTableColumns.Columns.Add("column_precision", System.Type.GetType("System.Byte"));
            dtTableColumns.Columns.Add("column_scale", System.Type.GetType("System.Byte"));
            dtTableColumns.Columns.Add("is_nullable", System.Type.GetType("System.Boolean"));
            dtTableColumns.Columns.Add("is_identity", System.Type.GetType("System.Boolean"));
            dtTableColumns.Columns.Add("is_identity_column", System.Type.GetType("System.Int32"));
            dtTableColumns.Columns.Add("is_identity_not_for_replication", System.Type.GetType("System.Int32"));
            dtTableColumns.Columns.Add("identity_seed", System.Type.GetType("System.Decimal"));
            dtTableColumns.Columns.Add("identity_increment", System.Type.GetType("System.Decimal"));
            dtTableColumns.Columns.Add("bound_default_id", System.Type.GetType("System.Int32"));
            dtTableColumns.Columns.Add("bound_default_name", System.Type.GetType("System.String"));
            dtTableColumns.Columns.Add("bound_default_owner_name", System.Type.GetType("System.String"));
            dtTableColumns.Columns.Add("bound_rule_id", System.Type.GetType("System.Int32"));
            dtTableColumns.Columns.Add("bound_rule_name", System.Type.GetType("System.String"));
            dtTableColumns.Columns.Add("bound_rule_owner_name", System.Type.GetType("System.String"));
            dtTableColumns.Columns.Add("max_length", System.Type.GetType("System.Int16"));
            dtTableColumns.Columns.Add("is_rowguidcol", System.Type.GetType("System.Boolean"));
            dtTableColumns.Columns.Add("is_filestream", System.Type.GetType("System.Boolean"));
            dtTableColumns.Columns.Add("is_replicated", System.Type.GetType("System.Boolean"));
            dtTableColumns.Columns.Add("is_non_sql_subscribed", System.Type.GetType("System.Boolean"));
            dtTableColumns.Columns.Add("is_merge_published", System.Type.GetType("System.Boolean"));
            dtTableColumns.Columns.Add("is_dts_replicated", System.Type.GetType("System.Boolean"));
            dtTableColumns.Columns.Add("is_xml_document", System.Type.GetType("System.Boolean"));
            dtTableColumns.Columns.Add("xml_collection_id", System.Type.GetType("System.Int32"));
            dtTableColumns.Columns.Add("computed_definition", System.Type.GetType("System.String"));            
            dtTableColumns.Columns.Add("uses_database_collation", System.Type.GetType("System.Boolean"));
            dtTableColumns.Columns.Add("is_persisted", System.Type.GetType("System.Boolean"));
            dtTableColumns.Columns.Add("is_ansi_padding_on", System.Type.GetType("System.Int32"));
            dtTableColumns.Columns.Add("is_sparse", System.Type.GetType("System.Boolean"));
            dtTableColumns.Columns.Add("is_column_set", System.Type.GetType("System.Boolean"));
            dtTableColumns.Columns.Add("user_type_schema_name", typeof(System.String));
            dtTableColumns.Columns.Add("xml_collection_schema_name", typeof(System.String));
            dtTableColumns.Columns.Add("xml_collection_name", typeof(System.String));
            return dtTableColumns;
        }

        /// <summary>
        /// Returns table columns query
        /// </summary>
        public static string GetQuery()
        {
            // Looks the script up in the assembly that defines Scripting, under the Queries2008
            // resource namespace. If no resource has that exact name, GetManifestResourceStream
            // returns null and the StreamReader constructor throws ArgumentNullException.
            StreamReader reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream(("SelsaRen.Common.Scripting.Queries2008." + TableColumns2008.FILE_NAME)));
            // A StreamReader built from just a stream detects a byte-order mark and otherwise
            // decodes as UTF-8. The whole script is read into one string.
            string sqlQuery = reader.ReadToEnd();
            // Closing the reader also closes the underlying resource stream. A new stream is
            // opened on every call.
            reader.Close();
            return sqlQuery;
        }

        /// <summary>
        /// Returns table columns query for table by table id
        /// </summary>
        /// <param name="id">Table id</param>
        internal static string GetQueryById(int id)
        {
            // Unlike the other metadata classes here, which append a filter to their full query,
            // this one loads a separate script, table_columns_by_id2008.sql, from the same
            // resource namespace. It throws the same way if that resource is absent.
            StreamReader reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2008.table_columns_by_id2008.sql"));
            string sqlQuery = reader.ReadToEnd();
            reader.Close();
            // The script text is used as a composite format string with the id as argument 0. Each
            // {0} placeholder becomes the id in invariant-culture digits, e.g. id 245 gives 245
            // and id -7 gives -7. Any literal brace in the script has to be doubled, or
            // string.Format throws FormatException.
            return string.Format(CultureInfo.InvariantCulture, sqlQuery, id);
        }
    }
}

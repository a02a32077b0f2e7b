/*
 * Describes the 33 columns returned by the SQL Server 2005 table-column script and supplies two
 * embedded scripts, both rewritten from sys.columns to sys.all_columns. The constructor fills the
 * MetadataColumn array behind Columns, and CreateDataTable builds an empty DataTable with the same
 * names and types in the same order, so the ordinal constants address either form. GetQuery
 * returns the full script, while GetQueryById loads a separate by-id script and fills in the
 * object id through string.Format rather than appending a clause.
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
    /// SQL server table columns extractor;
    /// </summary>
    public class AllTableColumns2005
    {
        /// <summary>
        /// Name given to the DataTable that CreateDataTable builds.
        /// </summary>
        internal const string TABLE_NAME = "TableColumns2005";
        internal const string FILE_NAME = "table_columns2005.sql";
        /// <summary>
        /// Ordinals run contiguously from 0 to 32; inserting a column means renumbering every later
        /// constant, enlarging the array and adding the DataTable column at the same position.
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
        /// Ordinal of is_identity_column, distinct from IS_IDENTITY at 11; the name is used as it
        /// stands by the constructor.
        /// </summary>
        internal const int IS_IDENTITY_column = 12;
        internal const int IS_IDENTITY_NOT_FOR_REPLICATION = 13;
        internal const int BOUND_DEFAULT_ID = 14;
        internal const int BOUND_DEFAULT_NAME = 15;
        internal const int BOUND_DEFAULT_OWNER_NAME = 16;
        internal const int BOUND_RULE_ID = 17;
        internal const int BOUND_RULE_NAME = 18;
        internal const int BOUND_RULE_OWNER_NAME = 19;
        internal const int MAX_LENGTH = 20;
        internal const int IS_ROWGUIDCOL = 21;
        internal const int IS_FILESTREAM = 22;
        internal const int IS_REPLICATED = 23;
        internal const int IS_NON_SQL_SUBSCRIBED = 24;
        internal const int IS_MERGE_PUBLISHED = 25;
        internal const int IS_DTS_REPLICATED = 26;
        internal const int IS_XML_DOCUMENT = 27;
        internal const int XML_COLLECTION_ID = 28;
        internal const int COMPUTED_DEFINITION = 29;
        internal const int USES_DATABASE_COLLATION = 30;
        internal const int IS_PERSISTED = 31;
        internal const int IS_ANSI_PADDING_ON = 32;

        /// <summary>
        /// Readonly, so the array reference is fixed after construction, and Columns only wraps it.
        /// </summary>
        private readonly MetadataColumn[] columns;

        public ReadOnlyCollection<MetadataColumn> Columns
        {
            // Array.AsReadOnly returns a wrapper over the same array, so callers can read all 33
            // columns but cannot assign entries.
            get { return Array.AsReadOnly(columns); }
        }

        public AllTableColumns2005()
        {
            // Size 33 covers ordinals 0 through 32; IS_ANSI_PADDING_ON at 32 is the last valid
            // index, so a higher constant would throw IndexOutOfRangeException.
            columns = new MetadataColumn[33];
            columns[0] = new MetadataColumn(TABLE_ID, "table_id", typeof(Int32));
            columns[1] = new MetadataColumn(COLUMN_ID, "column_id", typeof(Int32));
            columns[2] = new MetadataColumn(COLUMN_NAME, "column_name", typeof(String));
            columns[3] = new MetadataColumn(USER_TYPE_ID, "user_type_id", typeof(Int32));
            columns[4] = new MetadataColumn(USER_TYPE_NAME, "user_type_name", typeof(String));
            // native_type_id, column_precision and column_scale are Byte, so values above 255
            // cannot be stored in the matching DataTable columns.
            columns[5] = new MetadataColumn(NATIVE_TYPE_ID, "native_type_id", typeof(Byte));
            columns[6] = new MetadataColumn(NATIVE_TYPE_NAME, "native_type_name", typeof(String));
            columns[7] = new MetadataColumn(COLLATION_NAME, "collation_name", typeof(String));
            columns[8] = new MetadataColumn(COLUMN_PRECISION, "column_precision", typeof(Byte));
            columns[9] = new MetadataColumn(COLUMN_SCALE, "column_scale", typeof(Byte));
            // From here the constants themselves index the array, so each entry lands at its
            // ordinal even if these statements are reordered.
            columns[IS_NULLABLE] = new MetadataColumn(IS_NULLABLE, "is_nullable", typeof(Boolean));
            columns[IS_IDENTITY] = new MetadataColumn(IS_IDENTITY, "is_identity", typeof(Boolean));
            // is_identity_column and is_identity_not_for_replication are Int32 while is_identity
            // is Boolean; CreateDataTable uses the same split.
            columns[IS_IDENTITY_column] = new MetadataColumn(IS_IDENTITY_column, "is_identity_column", typeof(Int32));
            columns[IS_IDENTITY_NOT_FOR_REPLICATION] = new MetadataColumn(IS_IDENTITY_NOT_FOR_REPLICATION, "is_identity_not_for_replication", typeof(Int32));
            columns[BOUND_DEFAULT_ID] = new MetadataColumn(BOUND_DEFAULT_ID, "bound_default_id", typeof(Int32));
            columns[BOUND_DEFAULT_NAME] = new MetadataColumn(BOUND_DEFAULT_NAME, "bound_default_name", typeof(String));
            columns[BOUND_DEFAULT_OWNER_NAME] = new MetadataColumn(BOUND_DEFAULT_OWNER_NAME, "bound_default_owner_name", typeof(String));
            columns[BOUND_RULE_ID] = new MetadataColumn(BOUND_RULE_ID, "bound_rule_id", typeof(Int32));
            columns[BOUND_RULE_NAME] = new MetadataColumn(BOUND_RULE_NAME, "bound_rule_name", typeof(String));
            columns[BOUND_RULE_OWNER_NAME] = new MetadataColumn(BOUND_RULE_OWNER_NAME, "bound_rule_owner_name", typeof(String));
            // max_length is Int16 in both forms, so stored values must lie between -32768 and
            // 32767.
            columns[MAX_LENGTH] = new MetadataColumn(MAX_LENGTH, "max_length", typeof(Int16));
            columns[IS_ROWGUIDCOL] = new MetadataColumn(IS_ROWGUIDCOL, "is_rowguidcol", typeof(Boolean));
            columns[IS_FILESTREAM] = new MetadataColumn(IS_FILESTREAM, "is_filestream", typeof(Boolean));
            columns[IS_REPLICATED] = new MetadataColumn(IS_REPLICATED, "is_replicated", typeof(Boolean));
            columns[IS_NON_SQL_SUBSCRIBED] = new MetadataColumn(IS_NON_SQL_SUBSCRIBED, "is_non_sql_subscribed", typeof(Boolean));
            columns[IS_MERGE_PUBLISHED] = new MetadataColumn(IS_MERGE_PUBLISHED, "is_merge_published", typeof(Boolean));
            columns[IS_DTS_REPLICATED] = new MetadataColumn(IS_DTS_REPLICATED, "is_dts_replicated", typeof(Boolean));
            columns[IS_XML_DOCUMENT] = new MetadataColumn(IS_XML_DOCUMENT, "is_xml_document", typeof(Boolean));
            columns[XML_COLLECTION_ID] = new MetadataColumn(XML_COLLECTION_ID, "xml_collection_id", typeof(Int32));
            columns[COMPUTED_DEFINITION] = new MetadataColumn(COMPUTED_DEFINITION, "computed_definition", typeof(String));
            columns[USES_DATABASE_COLLATION] = new MetadataColumn(USES_DATABASE_COLLATION, "uses_database_collation", typeof(Boolean));
            columns[IS_PERSISTED] = new MetadataColumn(IS_PERSISTED, "is_persisted", typeof(Boolean));
            // is_ansi_padding_on is Int32 rather than Boolean, so it holds a number, not true or
            // false.
            columns[IS_ANSI_PADDING_ON] = new MetadataColumn(IS_ANSI_PADDING_ON, "is_ansi_padding_on", typeof(Int32));
        }

        public static DataTable CreateDataTable()
        {
            // Columns are added in ordinal order, and DataTable positions follow insertion order,
            // so table.Columns[IS_NULLABLE] is is_nullable.
            DataTable table = new DataTable(TABLE_NAME);
            table.Columns.Add("table_id", Type.GetType("System.Int32"));
            table.Columns.Add("column_id", Type.GetType("System.Int32"));
            table.Columns.Add("column_name", Type.GetType("System.String"));
            table.Columns.Add("user_type_id", Type.GetType("System.Int32"));
            table.Columns.Add("user_type_name", Type.GetType("System.String"));
            table.Columns.Add("native_type_id", Type.GetType("System.Byte"));
            table.Columns.Add("native_type_name", Type.GetType("System.String"));
            table.Columns.Add("collation_name", Type.GetType("System.String"));
            table.Columns.Add("column_precision", Type.GetType("System.Byte"));
            table.Columns.Add("column_scale", Type.GetType("System.Byte"));
            table.Columns.Add("is_nullable", Type.GetType("System.Boolean"));
            table.Columns.Add("is_identity", Type.GetType("System.Boolean"));
            table.Columns.Add("is_identity_column", Type.GetType("System.Int32"));
            table.Columns.Add("is_identity_not_for_replication", Type.GetType("System.Int32"));
            table.Columns.Add("bound_default_id", Type.GetType("System.Int32"));
            table.Columns.Add("bound_default_name", Type.GetType("System.String"));
            table.Columns.Add("bound_default_owner_name", Type.GetType("System.String"));
            table.Columns.Add("bound_rule_id", Type.GetType("System.Int32"));
            table.Columns.Add("bound_rule_name", Type.GetType("System.String"));
            table.Columns.Add("bound_rule_owner_name", Type.GetType("System.String"));
            table.Columns.Add("max_length", Type.GetType("System.Int16"));
            table.Columns.Add("is_rowguidcol", Type.GetType("System.Boolean"));
            table.Columns.Add("is_filestream", Type.GetType("System.Boolean"));
            table.Columns.Add("is_replicated", Type.GetType("System.Boolean"));
            table.Columns.Add("is_non_sql_subscribed", Type.GetType("System.Boolean"));
            table.Columns.Add("is_merge_published", Type.GetType("System.Boolean"));
            table.Columns.Add("is_dts_replicated", Type.GetType("System.Boolean"));
            table.Columns.Add("is_xml_document", Type.GetType("System.Boolean"));
            table.Columns.Add("xml_collection_id", Type.GetType("System.Int32"));
            table.Columns.Add("computed_definition", Type.GetType("System.String"));
            table.Columns.Add("uses_database_collation", Type.GetType("System.Boolean"));
            table.Columns.Add("is_persisted", Type.GetType("System.Boolean"));
            table.Columns.Add("is_ansi_padding_on", Type.GetType("System.Int32"));
            return table;
        }

        public static string GetQuery()
        {
            // If the manifest name matches no embedded resource, GetManifestResourceStream returns
            // null and the StreamReader constructor throws ArgumentNullException.
            StreamReader sr = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.table_columns2005.sql"));
            string query = sr.ReadToEnd();
            sr.Close();

            // Every occurrence of sys.columns is rewritten, so FROM sys.columns c becomes FROM
            // sys.all_columns c; the match is case-sensitive, so SYS.COLUMNS would be left as is.
            return query.Replace("sys.columns", "sys.all_columns");
        }

        internal static string GetQueryById(int id)
        {
            // Loads a separate by-id script rather than appending a filter to the GetQuery text.
            StreamReader sr = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.table_columns_by_id2005.sql"));
            string query = sr.ReadToEnd();
            // The same sys.columns rewrite is applied here; it runs on the full text, which has
            // already been read.
            query = query.Replace("sys.columns", "sys.all_columns");
            sr.Close();

            // The script itself is the format string, so each {0} in it becomes the id formatted
            // under the invariant culture, for example 42, and any literal brace in the script
            // must be doubled or string.Format throws FormatException.
            return string.Format(CultureInfo.InvariantCulture, query, id);
        }
    }
}

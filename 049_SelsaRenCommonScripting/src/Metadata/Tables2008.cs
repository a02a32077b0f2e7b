/*
 * Describes the 24-column result of a table-metadata query in three matching forms: ordinal
 * constants, a MetadataColumn array built per instance, and an empty DataTable schema from
 * CreateDataTable. The constants are the shared key. Each one is the array slot, the ordinal
 * handed to MetadataColumn, and the position of the same-named DataTable column. GetQuery reads
 * the SQL text from a resource embedded in the assembly that defines Scripting, and GetQueryById
 * appends a WHERE filter on t1.object_id to that text. Nothing is cached, so each query call reads
 * the resource again.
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
    /// Defines Tables2008 metadata
    /// </summary>
    public class Tables2008
    {
        /// <summary>
        /// TABLE_NAME names the DataTable built by CreateDataTable; FILE_NAME is the last segment
        /// of the manifest resource name assembled in GetQuery.
        /// </summary>
        internal const string TABLE_NAME = "Tables2008";
        internal const string FILE_NAME = "tables2008.sql";
        /// <summary>
        /// Column ordinals run from 0 to 23. Each value is both the index into the columns array
        /// and the position of the same-named column in CreateDataTable. Inserting or reordering
        /// one therefore means shifting every later constant, the array size and the DataTable
        /// column order together.
        /// </summary>
        internal const int TABLE_ID = 0;
        internal const int DATA_SPACE_ID = 1;
        internal const int LOB_DATA_SPACE_ID = 2;
        internal const int IDENTITY_SEED = 3;
        internal const int IDENTITY_INCREMENT = 4;
        internal const int FILESTREAM_DATA_SPACE_ID = 5;
        internal const int LOCK_ON_BULK_LOAD = 6;
        internal const int IS_REPLICATED = 7;
        internal const int HAS_REPLICATION_FILTER = 8;
        internal const int IS_MERGE_PUBLISHED = 9;
        internal const int IS_SYNC_TRAN_SUBSCRIBED = 10;
        internal const int TEXT_IN_ROW_LIMIT = 11;
        internal const int IS_ANSI_PADDING_ON = 12;
        internal const int LARGE_VALUE_TYPES_OUT_OF_ROW = 13;
        internal const int TABLE_ROWS = 14;
        internal const int LOCK_ESCALATION = 15;
        internal const int CHANGE_TRACKING_ENABLED = 16;
        internal const int TRACK_COLUMN_UPDATED_ENABLED = 17;
        internal const int IS_TRACKED_BY_CDC = 18;
        internal const int DATA_SPACE_NAME = 19;
        internal const int DATA_SPACE_IS_DEFAULT = 20;
        internal const int HAS_PARTITION_SCHEME = 21;
        internal const int FILE_GROUP_IMAGE_NAME = 22;
        internal const int FILESTREAM_DATA_SPACE_NAME = 23;
        /// <summary>
        /// Length 24, indexed by the ordinal constants and reached from outside only through the
        /// Columns wrapper, which Array.AsReadOnly creates on each access without copying the
        /// array.
        /// </summary>
        private readonly MetadataColumn[] columns;

        /// <summary>
        /// Gets read-only list of Tables2008 metadata columns
        /// </summary>
        public ReadOnlyCollection<MetadataColumn> Columns => Array.AsReadOnly(columns);
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Tables2008"/> class
        /// </summary>
        public Tables2008()
        {
            // The size is the highest ordinal plus one (23 + 1). An ordinal of 24 or more would
            // throw IndexOutOfRangeException on assignment, and an ordinal that is never assigned
            // would leave a null slot.
            columns = new MetadataColumn[24];
            // Each entry pairs an ordinal with a column name and CLR type. These names and types
            // match CreateDataTable position for position, so the two descriptions stay
            // interchangeable.
            columns[TABLE_ID] = new MetadataColumn(TABLE_ID, "table_id", typeof(int));
            columns[DATA_SPACE_ID] = new MetadataColumn(DATA_SPACE_ID, "data_space_id", typeof(int));
            columns[LOB_DATA_SPACE_ID] = new MetadataColumn(LOB_DATA_SPACE_ID, "lob_data_space_id", typeof(int));
            columns[IDENTITY_SEED] = new MetadataColumn(IDENTITY_SEED, "identity_seed", typeof(decimal));
            columns[IDENTITY_INCREMENT] = new MetadataColumn(IDENTITY_INCREMENT, "identity_increment", typeof(decimal));
            columns[FILESTREAM_DATA_SPACE_ID] = new MetadataColumn(FILESTREAM_DATA_SPACE_ID, "filestream_data_space_id", typeof(int));
            columns[LOCK_ON_BULK_LOAD] = new MetadataColumn(LOCK_ON_BULK_LOAD, "lock_on_bulk_load", typeof(bool));
            columns[IS_REPLICATED] = new MetadataColumn(IS_REPLICATED, "is_replicated", typeof(bool));
            columns[HAS_REPLICATION_FILTER] = new MetadataColumn(HAS_REPLICATION_FILTER, "has_replication_filter", typeof(bool));
            columns[IS_MERGE_PUBLISHED] = new MetadataColumn(IS_MERGE_PUBLISHED, "is_merge_published", typeof(bool));
            columns[IS_SYNC_TRAN_SUBSCRIBED] = new MetadataColumn(IS_SYNC_TRAN_SUBSCRIBED, "is_sync_tran_subscribed", typeof(bool));
            columns[TEXT_IN_ROW_LIMIT] = new MetadataColumn(TEXT_IN_ROW_LIMIT, "text_in_row_limit", typeof(int));
            columns[IS_ANSI_PADDING_ON] = new MetadataColumn(IS_ANSI_PADDING_ON, "is_ansi_padding_on", typeof(int));
            columns[LARGE_VALUE_TYPES_OUT_OF_ROW] = new MetadataColumn(LARGE_VALUE_TYPES_OUT_OF_ROW, "large_value_types_out_of_row", typeof(bool));
            columns[TABLE_ROWS] = new MetadataColumn(TABLE_ROWS, "table_rows", typeof(long));
            columns[LOCK_ESCALATION] = new MetadataColumn(LOCK_ESCALATION, "lock_escalation", typeof(string));
            columns[CHANGE_TRACKING_ENABLED] = new MetadataColumn(CHANGE_TRACKING_ENABLED, "change_tracking_enabled", typeof(bool));
            // The column string reads track_columns_updated_enabled while the constant says
            // COLUMN. Anything matching by name has to use the string as written here.
            columns[TRACK_COLUMN_UPDATED_ENABLED] = new MetadataColumn(TRACK_COLUMN_UPDATED_ENABLED, "track_columns_updated_enabled", typeof(bool));
            columns[IS_TRACKED_BY_CDC] = new MetadataColumn(IS_TRACKED_BY_CDC, "is_tracked_by_cdc", typeof(bool));
            columns[DATA_SPACE_NAME] = new MetadataColumn(DATA_SPACE_NAME, "data_space_name", typeof(string));
            columns[DATA_SPACE_IS_DEFAULT] = new MetadataColumn(DATA_SPACE_IS_DEFAULT, "data_space_is_default", typeof(bool));
            columns[HAS_PARTITION_SCHEME] = new MetadataColumn(HAS_PARTITION_SCHEME, "has_partition_scheme", typeof(bool));
            columns[FILE_GROUP_IMAGE_NAME] = new MetadataColumn(FILE_GROUP_IMAGE_NAME, "file_group_image_name", typeof(string));
            columns[FILESTREAM_DATA_SPACE_NAME] = new MetadataColumn(FILESTREAM_DATA_SPACE_NAME, "filestream_data_space_name", typeof(string));
        }

        /// <summary>
        /// Creates data table for Tables2008 metadata
        /// </summary>
        public static DataTable CreateDataTable()
        {
            // Builds a new, empty table on every call, adding columns in ordinal order so that
            // DataTable column n matches constant n. For example, table.Columns[TABLE_ROWS] is
            // table_rows of type Int64. Type.GetType with a core System type name returns the same
            // Type object as typeof, so the mixed styles below produce identical column types.
            DataTable table = new DataTable(TABLE_NAME)
            {
                Columns =
                {
                    {"table_id", Type.GetType("System.Int32")},
                    {"data_space_id", Type.GetType("System.Int32")},
                    {"lob_data_space_id", Type.GetType("System.Int32")},
                    {"identity_seed", Type.GetType("System.Decimal")},
                    {"identity_increment", Type.GetType("System.Decimal")},
                    {"filestream_data_space_id", Type.GetType("System.Int32")},
                    {"lock_on_bulk_load", Type.GetType("System.Boolean")},
                    {"is_replicated", Type.GetType("System.Boolean")},
                    {"has_replication_filter", Type.GetType("System.Boolean")},
                    {"is_merge_published", Type.GetType("System.Boolean")},
                    {"is_sync_tran_subscribed", Type.GetType("System.Boolean")},
                    {"text_in_row_limit", Type.GetType("System.Int32")},
                    {"is_ansi_padding_on", Type.GetType("System.Int32")},
                    {"large_value_types_out_of_row", Type.GetType("System.Boolean")},
                    {"table_rows", Type.GetType("System.Int64")},
                    {"lock_escalation", Type.GetType("System.String")},
                    {"change_tracking_enabled", Type.GetType("System.Boolean")},
                    {"track_columns_updated_enabled", Type.GetType("System.Boolean")},
                    {"is_tracked_by_cdc", Type.GetType("System.Boolean")},
                    {"data_space_name", typeof(string)},
                    {"data_space_is_default", typeof(bool)},
                    {"has_partition_scheme", typeof(bool)},
                    {"file_group_image_name", typeof(string)},
                    {"filestream_data_space_name", typeof(string)},
                }
            };

            // The returned table has a schema and no rows.
            return table;
        }

        /// <summary>
        /// Gets Tables2008 query
        /// </summary>
        public static string GetQuery()
        {
            // The full name is the Queries2008 prefix plus FILE_NAME:
            // SelsaRen.Common.Scripting.Queries2008.tables2008.sql. Manifest resource lookup
            // compares names exactly, so any rename of the embedded resource has to be matched
            // here.
            const string RESOURCE_NAME = "SelsaRen.Common.Scripting.Queries2008." + FILE_NAME;
            
            // The resource is looked up in the assembly that defines Scripting, not in the calling
            // assembly.
            Assembly extractingAssembly = Assembly.GetAssembly(typeof(Scripting));
            // GetManifestResourceStream returns null when no resource has this exact name. The
            // StreamReader constructor then throws ArgumentNullException, so a missing resource
            // fails at this point rather than yielding an empty query.
            Stream resourceStream = extractingAssembly.GetManifestResourceStream(RESOURCE_NAME);
            StreamReader streamReader = new StreamReader(resourceStream);

            // Reads the whole script as one string. Closing the reader also closes the underlying
            // resource stream.
            string query = streamReader.ReadToEnd();
            streamReader.Close();

            return query;
        }

        internal static string GetQueryById(int id)
        {
            // Puts the filter on a new line after the resource text, so the result is valid SQL
            // only if that text ends where a WHERE clause can follow. The id is formatted with the
            // invariant culture: for id 1234 the result ends with CRLF followed by WHERE
            // t1.object_id=1234, and a negative id gets a leading minus sign.
            return string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}", GetQuery(), id);
        }
    }
}

/*
 * Describes the 19 columns of the result set returned by the embedded tables2005.sql script and
 * supplies that script. The ordinal constants are shared by the MetadataColumn array built in the
 * constructor and the empty DataTable from CreateDataTable. Both list the same names with the same
 * CLR types in the same order, so a constant addresses the same column in each. GetQuery reads the
 * script from the Queries2005 resource namespace. GetQueryById narrows it to one table by
 * appending a WHERE clause to the text.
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
    /// Tables2005 script table definition
    /// </summary>
    public class Tables2005
    {
        /// <summary>
        /// Becomes the TableName of the DataTable from CreateDataTable, distinct from Tables2000's
        /// name.
        /// </summary>
        internal const string TABLE_NAME = "Tables2005";
        /// <summary>
        /// Combined with the Queries2005 prefix to give
        /// SelsaRen.Common.Scripting.Queries2005.tables2005.sql as the resource name.
        /// </summary>
        internal const string FILE_NAME = "tables2005.sql";

        /// <summary>
        /// Ordinals 0 to 18 with no gaps. Their values do not line up with Tables2000, e.g.
        /// TABLE_ROWS is 14 here but 1 there, and IS_ANSI_PADDING_ON is 12 here but 5 there.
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
        internal const int DATA_SPACE_NAME = 15;
        internal const int HAS_PARTITION_SCHEME = 16;
        internal const int FILE_GROUP_IMAGE_NAME = 17;
        internal const int FILESTREAM_DATA_SPACE_NAME = 18;

        /// <summary>
        /// Filled once by the constructor and exposed only through the read-only Columns wrapper.
        /// </summary>
        private readonly MetadataColumn[] columns;
        public ReadOnlyCollection<MetadataColumn> Columns
        {
            get
            {
                return Array.AsReadOnly(this.columns);
            }
        }

        public Tables2005()
        {
            // The size 19 is FILESTREAM_DATA_SPACE_NAME (18) plus one, and every slot is assigned
            // below.
            columns = new MetadataColumn[19];
            columns[Tables2005.TABLE_ID] = new MetadataColumn(Tables2005.TABLE_ID, "table_id", typeof(Int32));
            columns[Tables2005.DATA_SPACE_ID] = new MetadataColumn(Tables2005.DATA_SPACE_ID, "data_space_id", typeof(Int32));
            columns[Tables2005.LOB_DATA_SPACE_ID] = new MetadataColumn(Tables2005.LOB_DATA_SPACE_ID, "lob_data_space_id", typeof(Int32));
            columns[Tables2005.IDENTITY_SEED] = new MetadataColumn(Tables2005.IDENTITY_SEED, "identity_seed", typeof(decimal));
            columns[Tables2005.IDENTITY_INCREMENT] = new MetadataColumn(Tables2005.IDENTITY_INCREMENT, "identity_increment", typeof(decimal));
            columns[Tables2005.FILESTREAM_DATA_SPACE_ID] = new MetadataColumn(Tables2005.FILESTREAM_DATA_SPACE_ID, "filestream_data_space_id", typeof(Int32));
            // The replication and storage options here are bool. IS_ANSI_PADDING_ON and
            // TEXT_IN_ROW_LIMIT stay int, so readers must not treat every flag-like column as
            // bool.
            columns[Tables2005.LOCK_ON_BULK_LOAD] = new MetadataColumn(Tables2005.LOCK_ON_BULK_LOAD, "lock_on_bulk_load", typeof(bool));
            columns[Tables2005.IS_REPLICATED] = new MetadataColumn(Tables2005.IS_REPLICATED, "is_replicated", typeof(bool));
            columns[Tables2005.HAS_REPLICATION_FILTER] = new MetadataColumn(Tables2005.HAS_REPLICATION_FILTER, "has_replication_filter", typeof(bool));
            columns[Tables2005.IS_MERGE_PUBLISHED] = new MetadataColumn(Tables2005.IS_MERGE_PUBLISHED, "is_merge_published", typeof(bool));
            columns[Tables2005.IS_SYNC_TRAN_SUBSCRIBED] = new MetadataColumn(Tables2005.IS_SYNC_TRAN_SUBSCRIBED, "is_sync_tran_subscribed", typeof(bool));
            columns[Tables2005.TEXT_IN_ROW_LIMIT] = new MetadataColumn(Tables2005.TEXT_IN_ROW_LIMIT, "text_in_row_limit", typeof(int));
            columns[Tables2005.IS_ANSI_PADDING_ON] = new MetadataColumn(Tables2005.IS_ANSI_PADDING_ON, "is_ansi_padding_on", typeof(Int32));
            columns[Tables2005.LARGE_VALUE_TYPES_OUT_OF_ROW] = new MetadataColumn(Tables2005.LARGE_VALUE_TYPES_OUT_OF_ROW, "large_value_types_out_of_row", typeof(bool));
            // table_rows is a long here, while Tables2000 types the same column as Int32. Code
            // shared between the two classes has to convert the value rather than unbox it to one
            // fixed type.
            columns[Tables2005.TABLE_ROWS] = new MetadataColumn(Tables2005.TABLE_ROWS, "table_rows", typeof(long));
            columns[Tables2005.DATA_SPACE_NAME] = new MetadataColumn(Tables2005.DATA_SPACE_NAME, "data_space_name", typeof(string));
            columns[Tables2005.HAS_PARTITION_SCHEME] = new MetadataColumn(Tables2005.HAS_PARTITION_SCHEME, "has_partition_scheme", typeof(bool));
            columns[Tables2005.FILE_GROUP_IMAGE_NAME] = new MetadataColumn(Tables2005.FILE_GROUP_IMAGE_NAME, "file_group_image_name", typeof(string));
            columns[Tables2005.FILESTREAM_DATA_SPACE_NAME] = new MetadataColumn(Tables2005.FILESTREAM_DATA_SPACE_NAME, "filestream_data_space_name", typeof(string));
        }

        /// <summary>
        /// Returns tables DataTable schema
        /// </summary>
        public static DataTable CreateDataTable()
        {
            // An empty table whose columns follow ordinal order; the last four Adds use typeof,
            // which names the same types as the Type.GetType calls before them.
            DataTable dtTables = new DataTable(Tables2005.TABLE_NAME);
            dtTables.Columns.Add("table_id", System.Type.GetType("System.Int32"));
            dtTables.Columns.Add("data_space_id", System.Type.GetType("System.Int32"));
            dtTables.Columns.Add("lob_data_space_id", System.Type.GetType("System.Int32"));
            dtTables.Columns.Add("identity_seed", System.Type.GetType("System.Decimal"));
            dtTables.Columns.Add("identity_increment", System.Type.GetType("System.Decimal"));
            dtTables.Columns.Add("filestream_data_space_id", System.Type.GetType("System.Int32"));
            dtTables.Columns.Add("lock_on_bulk_load", System.Type.GetType("System.Boolean"));
            dtTables.Columns.Add("is_replicated", System.Type.GetType("System.Boolean"));
            dtTables.Columns.Add("has_replication_filter", System.Type.GetType("System.Boolean"));
            dtTables.Columns.Add("is_merge_published", System.Type.GetType("System.Boolean"));
            dtTables.Columns.Add("is_sync_tran_subscribed", System.Type.GetType("System.Boolean"));
            dtTables.Columns.Add("text_in_row_limit", System.Type.GetType("System.Int32"));
            dtTables.Columns.Add("is_ansi_padding_on", System.Type.GetType("System.Int32"));
            dtTables.Columns.Add("large_value_types_out_of_row", System.Type.GetType("System.Boolean"));
            dtTables.Columns.Add("table_rows", System.Type.GetType("System.Int64"));
            dtTables.Columns.Add("data_space_name", typeof(string));
            dtTables.Columns.Add("has_partition_scheme", typeof(bool));
            dtTables.Columns.Add("file_group_image_name", typeof(string));
            dtTables.Columns.Add("filestream_data_space_name", typeof(string));
            return dtTables;
        }

        /// <summary>
        /// Returns tables query
        /// </summary>
        public static string GetQuery()
        {
            // Reads from the Queries2005 namespace of the assembly defining Scripting. A missing
            // resource yields a null stream, and StreamReader then throws ArgumentNullException.
            StreamReader reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream(("SelsaRen.Common.Scripting.Queries2005." + Tables2005.FILE_NAME)));
            string sqlQuery = reader.ReadToEnd();
            reader.Close();
            return sqlQuery;
        }

        /// <summary>
        /// Returns tables query for table by table id
        /// </summary>
        /// <param name="id">Table id</param>
        internal static string GetQueryById(int id)
        {
            // Unlike the Tables2000 and TableColumns70 variants, which add AND, this appends WHERE
            // t1.object_id=<id>, e.g. id 42 adds WHERE t1.object_id=42. The script must therefore
            // define t1 and end with no WHERE clause of its own.
            return String.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}", GetQuery(), id);
        }
    }
}

/*
 * Describes the column layout of per-table storage metadata for Azure databases and supplies the
 * SQL that fills it. The constructor fills a MetadataColumn array whose slots are the integer
 * constants, Columns exposes it read-only, and CreateDataTable builds a DataTable with the same
 * names, types and order. Query text comes from embedded resources, chosen by service generation
 * (the QueriesAzure or QueriesAzureV12 folder) and by whether the caller has the database
 * view-state permission. The ById variants append a WHERE filter on t1.object_id to the chosen
 * text.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;

using System.IO;
using System.Reflection;
using System.Globalization;
using System.Data;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Table containing tables data for Azure
    /// </summary>
    public class TablesAzure
    {   
        #region Constants
        /// <summary>
        /// Name given to the DataTable built by CreateDataTable.
        /// </summary>
        internal const string TABLE_NAME = "TablesAzure";

        /// <summary>
        /// The name of the .sql file in the program resources that 
        /// contains the query to fill this info
        /// </summary>
        internal const string FILE_NAME = "tables_azure.sql";
        /// <summary>
        /// Each constant is the slot in columns and the position of the same column in
        /// CreateDataTable; the two lists must stay in this order.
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
        internal const int FILESTREAM_DATA_SPACE_NAME= 23;
        internal const int IS_FILETABLE = 24;
        internal const int FILETABLE_DIRECTORY = 25;
        internal const int FILETABLE_COLLATION = 26;
        internal const int IS_FILETABLE_ENABLED = 27;
        /// <summary>
        /// IS_NODE through HISTORY_TABLE_ID (28 to 31) get no MetadataColumn and no DataTable
        /// column in this class, because the array stops before IS_NODE.
        /// </summary>
        internal const int IS_NODE = 28;
        internal const int IS_EDGE = 29;
        internal const int TEMPORAL_TYPE = 30;
        internal const int HISTORY_TABLE_ID = 31;

        /// <summary>
        /// Assigned once in the constructor, and its elements are set only there.
        /// </summary>
        readonly MetadataColumn[] columns;
        #endregion Constants

        /// <summary>
        /// Collection of all the columns (MetaColumns) in this Metadata structure
        /// </summary>
        public ReadOnlyCollection<MetadataColumn> Columns
        {
            get
            {
                // Returns a new wrapper over the same array on each call, so callers cannot
                // replace columns.
                return Array.AsReadOnly(columns);
            }
        }

        /// <summary>
        /// TablesAzure constructor
        /// </summary>
        public TablesAzure() 
        {
            // Sized by IS_NODE, so the array holds 28 slots, indices 0 to 27, all filled below;
            // indexing columns with IS_NODE or a later constant throws IndexOutOfRangeException.
            columns = new MetadataColumn[IS_NODE];

            columns[TABLE_ID] = new MetadataColumn(TABLE_ID, "table_id", typeof(int));
            columns[DATA_SPACE_ID] = new MetadataColumn(DATA_SPACE_ID, "data_space_id", typeof(int));
            columns[LOB_DATA_SPACE_ID] = new MetadataColumn(LOB_DATA_SPACE_ID, "lob_data_space_id", typeof(int));
            // identity_seed and identity_increment are decimal in both lists; a type change must
            // be made in both places.
            columns[IDENTITY_SEED] = new MetadataColumn(IDENTITY_SEED, "identity_seed", typeof(decimal));
            columns[IDENTITY_INCREMENT] = new MetadataColumn(IDENTITY_INCREMENT, "identity_increment", typeof(decimal));
            columns[FILESTREAM_DATA_SPACE_ID] = new MetadataColumn(FILESTREAM_DATA_SPACE_ID, "filestream_data_space_id", typeof(int));
            columns[LOCK_ON_BULK_LOAD] = new MetadataColumn(LOCK_ON_BULK_LOAD, "lock_on_bulk_load", typeof(bool));
            columns[IS_REPLICATED] = new MetadataColumn(IS_REPLICATED, "is_replicated", typeof(bool));
            columns[HAS_REPLICATION_FILTER] = new MetadataColumn(HAS_REPLICATION_FILTER, "has_replication_filter", typeof(bool));
            columns[IS_MERGE_PUBLISHED] = new MetadataColumn(IS_MERGE_PUBLISHED, "is_merge_published", typeof(bool));
            columns[IS_SYNC_TRAN_SUBSCRIBED] = new MetadataColumn(IS_SYNC_TRAN_SUBSCRIBED, "is_sync_tran_subscribed", typeof(bool));
            columns[TEXT_IN_ROW_LIMIT] = new MetadataColumn(TEXT_IN_ROW_LIMIT, "text_in_row_limit", typeof(int));
            // is_ansi_padding_on is typed int, not bool, here and in the DataTable, so readers
            // must treat it as a number.
            columns[IS_ANSI_PADDING_ON] = new MetadataColumn(IS_ANSI_PADDING_ON, "is_ansi_padding_on", typeof(int));
            columns[LARGE_VALUE_TYPES_OUT_OF_ROW] = new MetadataColumn(LARGE_VALUE_TYPES_OUT_OF_ROW, "large_value_types_out_of_row", typeof(bool));
            // table_rows is Int64 in both lists, wide enough for bigint row counts.
            columns[TABLE_ROWS] = new MetadataColumn(TABLE_ROWS, "table_rows", typeof(Int64));
            columns[LOCK_ESCALATION] = new MetadataColumn(LOCK_ESCALATION, "lock_escalation", typeof(string));
            columns[CHANGE_TRACKING_ENABLED] = new MetadataColumn(CHANGE_TRACKING_ENABLED, "change_tracking_enabled", typeof(bool));
            // The column name is track_columns_updated_enabled, plural, unlike the constant; the
            // DataTable uses the same spelling.
            columns[TRACK_COLUMN_UPDATED_ENABLED] = new MetadataColumn(TRACK_COLUMN_UPDATED_ENABLED, "track_columns_updated_enabled", typeof(bool));
			columns[IS_TRACKED_BY_CDC] =  new MetadataColumn(IS_TRACKED_BY_CDC, "is_tracked_by_cdc", typeof(bool));
			columns[DATA_SPACE_NAME] = new MetadataColumn(DATA_SPACE_NAME, "data_space_name", typeof(string));
			columns[DATA_SPACE_IS_DEFAULT] = new MetadataColumn(DATA_SPACE_IS_DEFAULT, "data_space_is_default", typeof(bool));
			columns[HAS_PARTITION_SCHEME] = new MetadataColumn(HAS_PARTITION_SCHEME, "has_partition_scheme", typeof(bool));
			columns[FILE_GROUP_IMAGE_NAME] = new MetadataColumn(FILE_GROUP_IMAGE_NAME, "file_group_image_name", typeof(string));
			columns[FILESTREAM_DATA_SPACE_NAME] = new MetadataColumn(FILESTREAM_DATA_SPACE_NAME, "filestream_data_space_name", typeof(string));
			columns[IS_FILETABLE] = new MetadataColumn(IS_FILETABLE, "is_filetable", typeof(bool));
			columns[FILETABLE_DIRECTORY] = new MetadataColumn(FILETABLE_DIRECTORY, "filetable_directory", typeof(string));
			columns[FILETABLE_COLLATION] = new MetadataColumn(FILETABLE_COLLATION, "filetable_collation", typeof(string));
			// Stored under the name filetable_is_enabled, which is also the DataTable column name,
			// not the constant's word order.
			columns[IS_FILETABLE_ENABLED] = new MetadataColumn(IS_FILETABLE_ENABLED, "filetable_is_enabled", typeof(bool));
		}

        /// <summary>
        /// Creates data table for this metadata structure
        /// </summary>
        /// <returns>New data table for this metadata</returns>
        public static DataTable CreateDataTable()
        {
	        // Columns are added in constant order 0 to 27, so a row's ItemArray index equals the
	        // matching constant; the first group uses Type.GetType lookups and the rest use
	        // typeof, which give the same runtime types.
	        DataTable ret = new DataTable(TABLE_NAME)
            {
	            Columns =
	            {
	                { "table_id", Type.GetType("System.Int32") },
	                { "data_space_id", Type.GetType("System.Int32") },
	                { "lob_data_space_id", Type.GetType("System.Int32") },
	                { "identity_seed", Type.GetType("System.Decimal") },
	                { "identity_increment", Type.GetType("System.Decimal") },
	                { "filestream_data_space_id", Type.GetType("System.Int32") },
	                { "lock_on_bulk_load", Type.GetType("System.Boolean") },
	                { "is_replicated", Type.GetType("System.Boolean") },
	                { "has_replication_filter", Type.GetType("System.Boolean") },
	                { "is_merge_published", Type.GetType("System.Boolean") },
	                { "is_sync_tran_subscribed", Type.GetType("System.Boolean") },
	                { "text_in_row_limit", Type.GetType("System.Int32") },
	                { "is_ansi_padding_on", Type.GetType("System.Int32") },
	                { "large_value_types_out_of_row", Type.GetType("System.Boolean") },
	                { "table_rows", Type.GetType("System.Int64") },
	                { "lock_escalation", Type.GetType("System.String") },
	                { "change_tracking_enabled", Type.GetType("System.Boolean") },
	                { "track_columns_updated_enabled", Type.GetType("System.Boolean") },
	                { "is_tracked_by_cdc", Type.GetType("System.Boolean") },
	                { "data_space_name", typeof(String) },
	                { "data_space_is_default", typeof(bool) },
	                { "has_partition_scheme", typeof(bool) },
	                { "file_group_image_name", typeof(String) },
	                { "filestream_data_space_name", typeof(String) },
	                { "is_filetable", typeof(bool) },
	                { "filetable_directory", typeof(String) },
	                { "filetable_collation", typeof(String) },
	                { "filetable_is_enabled", typeof(bool) },
                }            
            };
	        return ret;
        }
        /// <summary>
        /// Gets the Tables' query. Use TablesAzure.GetQueryById(id, hasDbViewStatePerm) for loading partially
        /// </summary>
        /// <param name="hasDbViewStatePerm"></param>
        /// <returns>Query for loading Tables</returns>
        public static string GetQuery(bool hasDbViewStatePerm = true)
        {
            StreamReader reader;
            // True selects the full query, false a variant kept in a separate resource for callers
            // without the database view-state permission; the default is true. A missing resource
            // gives a null stream and the StreamReader constructor throws.
            if(hasDbViewStatePerm)
                reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.QueriesAzure.tables_azure.sql"));
            else
                reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.QueriesAzure.tables_azure_NoDbViewStatePermission.sql"));
            String query = reader.ReadToEnd();
            // Closing the reader also closes the resource stream.
            reader.Close();
            return query;
        }
        /// <summary>
        /// Same permission choice as GetQuery, but reads from the QueriesAzureV12 resource folder;
        /// the two methods differ only in that folder.
        /// </summary>
        public static string GetQueryV12(bool hasDbViewStatePerm = true)
        {
            StreamReader reader;
            if (hasDbViewStatePerm)
                reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.QueriesAzureV12.tables_azure.sql"));
            else
                reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.QueriesAzureV12.tables_azure_NoDbViewStatePermission.sql"));
            String query = reader.ReadToEnd();
            reader.Close();
            return query;
        }

        public static string GetQueryV12ById(int id, bool hasDbViewStatePerm = true)
        {
            // Appends its own WHERE, so the V12 resource must end without a WHERE clause and alias
            // its table t1; for id 42 the text ends with "WHERE t1.object_id=42". The invariant
            // culture keeps the number in plain digits, with a leading minus for negatives.
            return String.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}", GetQueryV12(hasDbViewStatePerm), id);
        }
        
        internal static string GetQueryById(int id, bool hasDbViewStatePerm = true)
        {
            // Same filter over the QueriesAzure text; only GetQueryV12ById is public, this one is
            // internal.
            return String.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}", GetQuery(hasDbViewStatePerm), id );
        } 
    }
}

/*
 * Describes the 28-column result of a table-metadata query as ordinal constants and a
 * MetadataColumn list built per instance, and loads that query's SQL from an embedded resource in
 * the Queries2012 namespace. The first 24 columns have the same ordinals, names and types as in
 * Tables2008, followed by four filetable columns at ordinals 24 to 27. Columns exposes the list
 * through a read-only wrapper, and GetQueryById appends a WHERE filter on t1.object_id to the
 * loaded text.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Defines Tables2012 metadata
    /// </summary>
    public class Tables2012
    {
        /// <summary>
        /// FILE_NAME completes the manifest resource name in GetQuery.
        /// </summary>
        internal const string TABLE_NAME = "Tables2012";
        internal const string FILE_NAME = "tables2012.sql";
        /// <summary>
        /// Ordinals 0 to 23 repeat the Tables2008 layout; IS_FILETABLE through IS_FILETABLE_ENABLED
        /// extend it to 27.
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
        internal const int IS_FILETABLE = 24;
        internal const int FILETABLE_DIRECTORY = 25;
        internal const int FILETABLE_COLLATION = 26;
        internal const int IS_FILETABLE_ENABLED = 27;
        /// <summary>
        /// The field is protected, so a derived class can append further columns after this
        /// constructor runs. The Columns wrapper is created on each access and shows the list's
        /// current contents without copying them.
        /// </summary>
        protected readonly List<MetadataColumn> columns;
        
        /// <summary>
        /// Gets read-only list of Tables2012 metadata columns
        /// </summary>
        public ReadOnlyCollection<MetadataColumn> Columns => new ReadOnlyCollection<MetadataColumn>(columns);

        /// <summary>
        /// Initializes a new instance of the <see cref="Tables2012"/> class
        /// </summary>
        public Tables2012()
        {
            // List positions come from the order of Add calls, not from the ordinal passed to
            // MetadataColumn. Each Add must follow constant order so that list index n holds the
            // column whose ordinal is n; reordering these lines without renumbering breaks
            // indexing the list by these constants.
            columns = new List<MetadataColumn>();
            columns.Add(new MetadataColumn(TABLE_ID, "table_id", typeof(int)));
            columns.Add(new MetadataColumn(DATA_SPACE_ID, "data_space_id", typeof(int)));
            columns.Add(new MetadataColumn(LOB_DATA_SPACE_ID, "lob_data_space_id", typeof(int)));
            columns.Add(new MetadataColumn(IDENTITY_SEED, "identity_seed", typeof(decimal)));
            columns.Add(new MetadataColumn(IDENTITY_INCREMENT, "identity_increment", typeof(decimal)));
            columns.Add(new MetadataColumn(FILESTREAM_DATA_SPACE_ID, "filestream_data_space_id", typeof(int)));
            columns.Add(new MetadataColumn(LOCK_ON_BULK_LOAD, "lock_on_bulk_load", typeof(bool)));
            columns.Add(new MetadataColumn(IS_REPLICATED, "is_replicated", typeof(bool)));
            columns.Add(new MetadataColumn(HAS_REPLICATION_FILTER, "has_replication_filter", typeof(bool)));
            columns.Add(new MetadataColumn(IS_MERGE_PUBLISHED, "is_merge_published", typeof(bool)));
            columns.Add(new MetadataColumn(IS_SYNC_TRAN_SUBSCRIBED, "is_sync_tran_subscribed", typeof(bool)));
            columns.Add(new MetadataColumn(TEXT_IN_ROW_LIMIT, "text_in_row_limit", typeof(int)));
            columns.Add(new MetadataColumn(IS_ANSI_PADDING_ON, "is_ansi_padding_on", typeof(int)));
            columns.Add(new MetadataColumn(LARGE_VALUE_TYPES_OUT_OF_ROW, "large_value_types_out_of_row", typeof(bool)));
            columns.Add(new MetadataColumn(TABLE_ROWS, "table_rows", typeof(long)));
            columns.Add(new MetadataColumn(LOCK_ESCALATION, "lock_escalation", typeof(string)));
            columns.Add(new MetadataColumn(CHANGE_TRACKING_ENABLED, "change_tracking_enabled", typeof(bool)));
            columns.Add(new MetadataColumn(TRACK_COLUMN_UPDATED_ENABLED, "track_columns_updated_enabled", typeof(bool)));
            columns.Add(new MetadataColumn(IS_TRACKED_BY_CDC, "is_tracked_by_cdc", typeof(bool)));
            columns.Add(new MetadataColumn(DATA_SPACE_NAME, "data_space_name", typeof(string)));
            columns.Add(new MetadataColumn(DATA_SPACE_IS_DEFAULT, "data_space_is_default", typeof(bool)));
            columns.Add(new MetadataColumn(HAS_PARTITION_SCHEME, "has_partition_scheme", typeof(bool)));
            columns.Add(new MetadataColumn(FILE_GROUP_IMAGE_NAME, "file_group_image_name", typeof(string)));
            columns.Add(new MetadataColumn(FILESTREAM_DATA_SPACE_NAME, "filestream_data_space_name", typeof(string)));
            columns.Add(new MetadataColumn(IS_FILETABLE, "is_filetable", typeof(bool)));
            columns.Add(new MetadataColumn(FILETABLE_DIRECTORY, "filetable_directory", typeof(string)));
            columns.Add(new MetadataColumn(FILETABLE_COLLATION, "filetable_collation", typeof(string)));
            // The column string is filetable_is_enabled while the constant is
            // IS_FILETABLE_ENABLED. Name-based lookups must use the string given here.
            columns.Add(new MetadataColumn(IS_FILETABLE_ENABLED, "filetable_is_enabled", typeof(bool)));
        }

        /// <summary>
        /// Gets Tables2012 query
        /// </summary>
        public static string GetQuery()
        {
            // Resolves to SelsaRen.Common.Scripting.Queries2012.tables2012.sql. An unknown name
            // makes GetManifestResourceStream return null, and the StreamReader constructor then
            // throws ArgumentNullException.
            const string RESOURCE_NAME = "SelsaRen.Common.Scripting.Queries2012." + FILE_NAME;

            Assembly extractingAssembly = Assembly.GetAssembly(typeof(Scripting));
            Stream resourceStream = extractingAssembly.GetManifestResourceStream(RESOURCE_NAME);
            StreamReader streamReader = new StreamReader(resourceStream);

            // Reads the full script. Close also releases the resource stream, and every call reads
            // the resource anew.
            string query = streamReader.ReadToEnd();
            streamReader.Close();

            return query;
        }

        internal static string GetQueryById(int id)
        {
            // Same filter shape as in Tables2008, formatted with the invariant culture: for id 77
            // the script is followed by CRLF and WHERE t1.object_id=77.
            return string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}", GetQuery(), id);
        }
    }
}

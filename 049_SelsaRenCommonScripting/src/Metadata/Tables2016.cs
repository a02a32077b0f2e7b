/*
 * Adds eighteen columns, at positions 30 to 47, to the table metadata inherited from Tables2014,
 * and supplies the matching query from an embedded resource. GetQueryById reuses that query and
 * appends a WHERE clause on the t1 alias to fetch one table. Two nested static classes give names
 * to byte codes for temporal type and migration direction.
 */
using System;
using System.IO;
using System.Reflection;
using System.Globalization;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Summary description for Tables2016.
    /// </summary>
    public class Tables2016 : Tables2014
    {
        #region Constants

        /// <summary>
        /// Positions 30 to 47 are consecutive, and the constructor appends the columns in that same
        /// order. Each column's list position therefore matches its constant, provided the
        /// inherited list ends just before 30.
        /// </summary>
        internal const int TEMPORAL_TYPE = 30;
        internal const int TEMPORAL_TYPE_DESC = 31;
        internal const int HISTORY_TABLE_ID = 32;
        internal const int IS_REMOTE_DATA_ARCHIVE_ENABLED = 33;
        internal const int MIGRATION_DIRECTION_DESC = 34;
        internal const int FILTER_PREDICATE = 35;
        internal const int IS_EXTERNAL = 36;
        internal const int DATA_SOURCE_ID = 37;
        internal const int FILE_FORMAT_ID = 38;
        internal const int LOCATION = 39;
        internal const int REJECT_TYPE = 40;
        internal const int REJECT_VALUE = 41;
        internal const int REJECT_SAMPLE_VALUE = 42;
        internal const int DISTRIBUTION_TYPE = 43;
        internal const int SHARDING_COL_ID = 44;
        internal const int REMOTE_SCHEMA_NAME = 45;
        internal const int REMOTE_OBJECT_NAME = 46;
        internal const int IS_MIGRATION_PAUSED = 47;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Tables2016"/> class.
        /// </summary>
        public Tables2016()
        {
            // Base class constructors run before this body, so these appends follow every column
            // the inherited constructors added.
            this.columns.Add(new MetadataColumn(TEMPORAL_TYPE, "temporal_type", typeof(int)));
            this.columns.Add(new MetadataColumn(TEMPORAL_TYPE_DESC, "temporal_type_desc", typeof(string)));
            this.columns.Add(new MetadataColumn(HISTORY_TABLE_ID, "history_table_id", typeof(int)));

            this.columns.Add(new MetadataColumn(IS_REMOTE_DATA_ARCHIVE_ENABLED, "is_remote_data_archive_enabled", typeof(bool)));
            this.columns.Add(new MetadataColumn(MIGRATION_DIRECTION_DESC, "migration_direction_desc", typeof(string)));
            this.columns.Add(new MetadataColumn(FILTER_PREDICATE, "filter_predicate", typeof(string)));
            this.columns.Add(new MetadataColumn(IS_EXTERNAL, "is_external", typeof(bool)));
            this.columns.Add(new MetadataColumn(DATA_SOURCE_ID, "data_source_id", typeof(int)));
            this.columns.Add(new MetadataColumn(FILE_FORMAT_ID, "file_format_id", typeof(int)));
            this.columns.Add(new MetadataColumn(LOCATION, "location", typeof(string)));
            this.columns.Add(new MetadataColumn(REJECT_TYPE, "reject_type", typeof(string)));
            this.columns.Add(new MetadataColumn(REJECT_VALUE, "reject_value", typeof(string)));
            this.columns.Add(new MetadataColumn(REJECT_SAMPLE_VALUE, "reject_sample_value", typeof(string)));
            this.columns.Add(new MetadataColumn(DISTRIBUTION_TYPE, "distribution_type", typeof(string)));
            this.columns.Add(new MetadataColumn(SHARDING_COL_ID, "sharding_col_id", typeof(int)));
            this.columns.Add(new MetadataColumn(REMOTE_SCHEMA_NAME, "remote_schema_name", typeof(string)));
            this.columns.Add(new MetadataColumn(REMOTE_OBJECT_NAME, "remote_object_name", typeof(string)));
            this.columns.Add(new MetadataColumn(IS_MIGRATION_PAUSED, "is_migration_paused", typeof(bool)));
        }
        
        /// <summary>
        /// Returns the SQL query which is used to retrieve
        /// metadata for the files.
        /// </summary>
        public static string GetQuery()
        {
            // GetQuery is static, so it hides the base version rather than overriding it; calls
            // made inside this class bind to this resource at compile time.
            StreamReader sr = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2016.tables2016.sql"));

            string query = sr.ReadToEnd();
            sr.Close();

            return query;
        }

        /// <summary>
        /// Returns the query.
        /// </summary>
        /// <param name="id">The table identifier.</param>
        internal static string GetQueryById(int id)
        {
            // The filter is appended after the loaded text, so that text must end where a WHERE
            // clause is legal and must name its source t1. For id 1234 the result ends in a line
            // break followed by "WHERE t1.object_id=1234".
            return String.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}", GetQuery(), id);
        }

        /// <summary>
        /// Names for the byte codes 0, 1 and 2 under TemporalType. The class has no instance
        /// members, so it serves only as a holder of constants.
        /// </summary>
        public static class TemporalType
        {
            public const byte NONE = 0;
            public const byte TABLE_HISTORY = 1;
            public const byte TABLE_VERSIONED = 2;
        }

        /// <summary>
        /// Same pattern for migration direction, with two codes, 0 and 1.
        /// </summary>
        public static class MigrationDirection
        {
            public const byte OUTBOUND = 0;
            public const byte INBOUND = 1;
        }
    }
}

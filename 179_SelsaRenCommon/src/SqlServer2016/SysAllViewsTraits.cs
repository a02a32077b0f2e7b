namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Holds constant variables for <see cref="SysAllViews" />.
    /// </summary>
    public static class SysAllViewsTraits
    {
        /// <summary>
        /// Equals to "[sys].[all_views]"
        /// </summary>
        public const string FULL_NAME = "[sys].[all_views]";
        /// <summary>
        /// Equals to -102
        /// </summary>
        public const int ID = -102;
        /// <summary>
        /// Equals to "sys"
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Equals to "all_views"
        /// </summary>
        public const string NAME = "all_views";
        /// <summary>
        /// Equals to "V"
        /// </summary>
        public const string TYPE = "V";
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_TABLE = false;
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_FAKE_TABLE = false;
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Equals to 1
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        /// <summary>
        /// Equals to 2
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 2;
        /// <summary>
        /// Equals to 3
        /// </summary>
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        /// <summary>
        /// Equals to 4
        /// </summary>
        public const int SCHEMA_ID_COLUMN_ID = 4;
        /// <summary>
        /// Equals to 5
        /// </summary>
        public const int PARENT_OBJECT_ID_COLUMN_ID = 5;
        /// <summary>
        /// Equals to 6
        /// </summary>
        public const int TYPE_COLUMN_ID = 6;
        /// <summary>
        /// Equals to 7
        /// </summary>
        public const int TYPE_DESC_COLUMN_ID = 7;
        /// <summary>
        /// Equals to 8
        /// </summary>
        public const int CREATE_DATE_COLUMN_ID = 8;
        /// <summary>
        /// Equals to 9
        /// </summary>
        public const int MODIFY_DATE_COLUMN_ID = 9;
        /// <summary>
        /// Equals to 10
        /// </summary>
        public const int IS_MS_SHIPPED_COLUMN_ID = 10;
        /// <summary>
        /// Equals to 11
        /// </summary>
        public const int IS_PUBLISHED_COLUMN_ID = 11;
        /// <summary>
        /// Equals to 12
        /// </summary>
        public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
        /// <summary>
        /// Equals to 13
        /// </summary>
        public const int IS_REPLICATED_COLUMN_ID = 13;
        /// <summary>
        /// Equals to 14
        /// </summary>
        public const int HAS_REPLICATION_FILTER_COLUMN_ID = 14;
        /// <summary>
        /// Equals to 15
        /// </summary>
        public const int HAS_OPAQUE_METADATA_COLUMN_ID = 15;
        /// <summary>
        /// Equals to 16
        /// </summary>
        public const int HAS_UNCHECKED_ASSEMBLY_DATA_COLUMN_ID = 16;
        /// <summary>
        /// Equals to 17
        /// </summary>
        public const int WITH_CHECK_OPTION_COLUMN_ID = 17;
        /// <summary>
        /// Equals to 18
        /// </summary>
        public const int IS_DATE_CORRELATION_VIEW_COLUMN_ID = 18;
        /// <summary>
        /// Equals to 19
        /// </summary>
        public const int IS_TRACKED_BY_CDC_COLUMN_ID = 19;
    }
}

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Holds constant variables for <see cref="InformationSchemaViewTableUsage" />.
    /// </summary>
    public static class InformationSchemaViewTableUsageTraits
    {
        /// <summary>
        /// Equals to "[INFORMATION_SCHEMA].[VIEW_TABLE_USAGE]"
        /// </summary>
        public const string FULL_NAME = "[INFORMATION_SCHEMA].[VIEW_TABLE_USAGE]";
        /// <summary>
        /// Equals to -445705453
        /// </summary>
        public const int ID = -445705453;
        /// <summary>
        /// Equals to "INFORMATION_SCHEMA"
        /// </summary>
        public const string SCHEMA = "INFORMATION_SCHEMA";
        /// <summary>
        /// Equals to "VIEW_TABLE_USAGE"
        /// </summary>
        public const string NAME = "VIEW_TABLE_USAGE";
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
        public const int VIEW_CATALOG_COLUMN_ID = 1;
        /// <summary>
        /// Equals to 2
        /// </summary>
        public const int VIEW_SCHEMA_COLUMN_ID = 2;
        /// <summary>
        /// Equals to 3
        /// </summary>
        public const int VIEW_NAME_COLUMN_ID = 3;
        /// <summary>
        /// Equals to 4
        /// </summary>
        public const int TABLE_CATALOG_COLUMN_ID = 4;
        /// <summary>
        /// Equals to 5
        /// </summary>
        public const int TABLE_SCHEMA_COLUMN_ID = 5;
        /// <summary>
        /// Equals to 6
        /// </summary>
        public const int TABLE_NAME_COLUMN_ID = 6;
    }
}

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Holds constant variables for <see cref="InformationSchemaTables" />.
    /// </summary>
    public static class InformationSchemaTablesTraits
    {
        /// <summary>
        /// Equals to "[INFORMATION_SCHEMA].[TABLES]"
        /// </summary>
        public const string FULL_NAME = "[INFORMATION_SCHEMA].[TABLES]";
        /// <summary>
        /// Equals to -157756449
        /// </summary>
        public const int ID = -157756449;
        /// <summary>
        /// Equals to "INFORMATION_SCHEMA"
        /// </summary>
        public const string SCHEMA = "INFORMATION_SCHEMA";
        /// <summary>
        /// Equals to "TABLES"
        /// </summary>
        public const string NAME = "TABLES";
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
        public const int TABLE_CATALOG_COLUMN_ID = 1;
        /// <summary>
        /// Equals to 2
        /// </summary>
        public const int TABLE_SCHEMA_COLUMN_ID = 2;
        /// <summary>
        /// Equals to 3
        /// </summary>
        public const int TABLE_NAME_COLUMN_ID = 3;
        /// <summary>
        /// Equals to 4
        /// </summary>
        public const int TABLE_TYPE_COLUMN_ID = 4;
    }
}

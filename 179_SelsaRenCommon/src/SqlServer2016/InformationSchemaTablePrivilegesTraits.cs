namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Holds constant variables for <see cref="InformationSchemaTablePrivileges" />.
    /// </summary>
    public static class InformationSchemaTablePrivilegesTraits
    {
        /// <summary>
        /// Equals to "[INFORMATION_SCHEMA].[TABLE_PRIVILEGES]"
        /// </summary>
        public const string FULL_NAME = "[INFORMATION_SCHEMA].[TABLE_PRIVILEGES]";
        /// <summary>
        /// Equals to -1072372588
        /// </summary>
        public const int ID = -1072372588;
        /// <summary>
        /// Equals to "INFORMATION_SCHEMA"
        /// </summary>
        public const string SCHEMA = "INFORMATION_SCHEMA";
        /// <summary>
        /// Equals to "TABLE_PRIVILEGES"
        /// </summary>
        public const string NAME = "TABLE_PRIVILEGES";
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
        public const int GRANTOR_COLUMN_ID = 1;
        /// <summary>
        /// Equals to 2
        /// </summary>
        public const int GRANTEE_COLUMN_ID = 2;
        /// <summary>
        /// Equals to 3
        /// </summary>
        public const int TABLE_CATALOG_COLUMN_ID = 3;
        /// <summary>
        /// Equals to 4
        /// </summary>
        public const int TABLE_SCHEMA_COLUMN_ID = 4;
        /// <summary>
        /// Equals to 5
        /// </summary>
        public const int TABLE_NAME_COLUMN_ID = 5;
        /// <summary>
        /// Equals to 6
        /// </summary>
        public const int PRIVILEGE_TYPE_COLUMN_ID = 6;
        /// <summary>
        /// Equals to 7
        /// </summary>
        public const int IS_GRANTABLE_COLUMN_ID = 7;
    }
}

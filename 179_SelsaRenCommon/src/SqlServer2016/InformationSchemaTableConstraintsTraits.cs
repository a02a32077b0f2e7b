namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Holds constant variables for <see cref="InformationSchemaTableConstraints" />.
    /// </summary>
    public static class InformationSchemaTableConstraintsTraits
    {
        /// <summary>
        /// Equals to "[INFORMATION_SCHEMA].[TABLE_CONSTRAINTS]"
        /// </summary>
        public const string FULL_NAME = "[INFORMATION_SCHEMA].[TABLE_CONSTRAINTS]";
        /// <summary>
        /// Equals to -806458395
        /// </summary>
        public const int ID = -806458395;
        /// <summary>
        /// Equals to "INFORMATION_SCHEMA"
        /// </summary>
        public const string SCHEMA = "INFORMATION_SCHEMA";
        /// <summary>
        /// Equals to "TABLE_CONSTRAINTS"
        /// </summary>
        public const string NAME = "TABLE_CONSTRAINTS";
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
        public const int CONSTRAINT_CATALOG_COLUMN_ID = 1;
        /// <summary>
        /// Equals to 2
        /// </summary>
        public const int CONSTRAINT_SCHEMA_COLUMN_ID = 2;
        /// <summary>
        /// Equals to 3
        /// </summary>
        public const int CONSTRAINT_NAME_COLUMN_ID = 3;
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
        /// <summary>
        /// Equals to 7
        /// </summary>
        public const int CONSTRAINT_TYPE_COLUMN_ID = 7;
        /// <summary>
        /// Equals to 8
        /// </summary>
        public const int IS_DEFERRABLE_COLUMN_ID = 8;
        /// <summary>
        /// Equals to 9
        /// </summary>
        public const int INITIALLY_DEFERRED_COLUMN_ID = 9;
    }
}

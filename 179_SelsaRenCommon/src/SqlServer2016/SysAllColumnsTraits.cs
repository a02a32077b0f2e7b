namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Holds constant variables for <see cref="SysAllColumns" />.
    /// </summary>
    public static class SysAllColumnsTraits
    {
        /// <summary>
        /// Equals to "[sys].[all_columns]"
        /// </summary>
        public const string FULL_NAME = "[sys].[all_columns]";
        /// <summary>
        /// Equals to -103
        /// </summary>
        public const int ID = -103;
        /// <summary>
        /// Equals to "sys"
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Equals to "all_columns"
        /// </summary>
        public const string NAME = "all_columns";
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
        public const int OBJECT_ID_COLUMN_ID = 1;
        /// <summary>
        /// Equals to 2
        /// </summary>
        public const int NAME_COLUMN_ID = 2;
        /// <summary>
        /// Equals to 3
        /// </summary>
        public const int COLUMN_ID_COLUMN_ID = 3;
        /// <summary>
        /// Equals to 4
        /// </summary>
        public const int SYSTEM_TYPE_ID_COLUMN_ID = 4;
        /// <summary>
        /// Equals to 5
        /// </summary>
        public const int USER_TYPE_ID_COLUMN_ID = 5;
        /// <summary>
        /// Equals to 6
        /// </summary>
        public const int MAX_LENGTH_COLUMN_ID = 6;
        /// <summary>
        /// Equals to 7
        /// </summary>
        public const int PRECISION_COLUMN_ID = 7;
        /// <summary>
        /// Equals to 8
        /// </summary>
        public const int SCALE_COLUMN_ID = 8;
        /// <summary>
        /// Equals to 9
        /// </summary>
        public const int COLLATION_NAME_COLUMN_ID = 9;
        /// <summary>
        /// Equals to 10
        /// </summary>
        public const int IS_NULLABLE_COLUMN_ID = 10;
        /// <summary>
        /// Equals to 11
        /// </summary>
        public const int IS_ANSI_PADDED_COLUMN_ID = 11;
        /// <summary>
        /// Equals to 12
        /// </summary>
        public const int IS_ROWGUIDCOL_COLUMN_ID = 12;
        /// <summary>
        /// Equals to 13
        /// </summary>
        public const int IS_IDENTITY_COLUMN_ID = 13;
        /// <summary>
        /// Equals to 14
        /// </summary>
        public const int IS_COMPUTED_COLUMN_ID = 14;
        /// <summary>
        /// Equals to 15
        /// </summary>
        public const int IS_FILESTREAM_COLUMN_ID = 15;
        /// <summary>
        /// Equals to 16
        /// </summary>
        public const int IS_REPLICATED_COLUMN_ID = 16;
        /// <summary>
        /// Equals to 17
        /// </summary>
        public const int IS_NON_SQL_SUBSCRIBED_COLUMN_ID = 17;
        /// <summary>
        /// Equals to 18
        /// </summary>
        public const int IS_MERGE_PUBLISHED_COLUMN_ID = 18;
        /// <summary>
        /// Equals to 19
        /// </summary>
        public const int IS_DTS_REPLICATED_COLUMN_ID = 19;
        /// <summary>
        /// Equals to 20
        /// </summary>
        public const int IS_XML_DOCUMENT_COLUMN_ID = 20;
        /// <summary>
        /// Equals to 21
        /// </summary>
        public const int XML_COLLECTION_ID_COLUMN_ID = 21;
        /// <summary>
        /// Equals to 22
        /// </summary>
        public const int DEFAULT_OBJECT_ID_COLUMN_ID = 22;
        /// <summary>
        /// Equals to 23
        /// </summary>
        public const int RULE_OBJECT_ID_COLUMN_ID = 23;
        /// <summary>
        /// Equals to 24
        /// </summary>
        public const int IS_SPARSE_COLUMN_ID = 24;
        /// <summary>
        /// Equals to 25
        /// </summary>
        public const int IS_COLUMN_SET_COLUMN_ID = 25;
        /// <summary>
        /// Equals to 26
        /// </summary>
        public const int GENERATED_ALWAYS_TYPE_COLUMN_ID = 26;
        /// <summary>
        /// Equals to 27
        /// </summary>
        public const int GENERATED_ALWAYS_TYPE_DESC_COLUMN_ID = 27;
        /// <summary>
        /// Equals to 28
        /// </summary>
        public const int ENCRYPTION_TYPE_COLUMN_ID = 28;
        /// <summary>
        /// Equals to 29
        /// </summary>
        public const int ENCRYPTION_TYPE_DESC_COLUMN_ID = 29;
        /// <summary>
        /// Equals to 30
        /// </summary>
        public const int ENCRYPTION_ALGORITHM_NAME_COLUMN_ID = 30;
        /// <summary>
        /// Equals to 31
        /// </summary>
        public const int COLUMN_ENCRYPTION_KEY_ID_COLUMN_ID = 31;
        /// <summary>
        /// Equals to 32
        /// </summary>
        public const int COLUMN_ENCRYPTION_KEY_DATABASE_NAME_COLUMN_ID = 32;
        /// <summary>
        /// Equals to 33
        /// </summary>
        public const int IS_HIDDEN_COLUMN_ID = 33;
        /// <summary>
        /// Equals to 34
        /// </summary>
        public const int IS_MASKED_COLUMN_ID = 34;
    }
}

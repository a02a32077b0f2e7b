namespace SelsaRen.Common.SqlServer2005
{
    /// <summary>
    /// [sys].[tables]
    /// </summary>
	
    public static class SysTablesTraits
    {
        #region Declarations

        /// <summary>
        /// [sys].[tables]
        /// </summary>
        public const string FULL_NAME = "[sys].[tables]";

        /// <summary>
        /// -386
        /// </summary>
        public const int ID = -386;

        /// <summary>
        /// sys
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// tables
        /// </summary>
        public const string NAME = "tables";

        /// <summary>
        /// V
        /// </summary>
        public const string TYPE = "V";

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_TABLE = false;

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_FAKE_TABLE = false;

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// 1
        /// </summary>
        public const int NAME_COLUMN_ID = 1;

        /// <summary>
        /// 2
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 2;

        /// <summary>
        /// 3
        /// </summary>
        public const int PRINCIPAL_ID_COLUMN_ID = 3;

        /// <summary>
        /// 4
        /// </summary>
        public const int SCHEMA_ID_COLUMN_ID = 4;

        /// <summary>
        /// 5
        /// </summary>
        public const int PARENT_OBJECT_ID_COLUMN_ID = 5;

        /// <summary>
        /// 6
        /// </summary>
        public const int TYPE_COLUMN_ID = 6;

        /// <summary>
        /// 7
        /// </summary>
        public const int TYPE_DESC_COLUMN_ID = 7;

        /// <summary>
        /// 8
        /// </summary>
        public const int CREATE_DATE_COLUMN_ID = 8;

        /// <summary>
        /// 9
        /// </summary>
        public const int MODIFY_DATE_COLUMN_ID = 9;

        /// <summary>
        /// 10
        /// </summary>
        public const int IS_MS_SHIPPED_COLUMN_ID = 10;

        /// <summary>
        /// 11
        /// </summary>
        public const int IS_PUBLISHED_COLUMN_ID = 11;

        /// <summary>
        /// 12
        /// </summary>
        public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;

        /// <summary>
        /// 13
        /// </summary>
        public const int LOB_DATA_SPACE_ID_COLUMN_ID = 13;

        /// <summary>
        /// 14
        /// </summary>
        public const int FILESTREAM_DATA_SPACE_ID_COLUMN_ID = 14;

        /// <summary>
        /// 15
        /// </summary>
        public const int MAX_COLUMN_ID_USED_COLUMN_ID = 15;

        /// <summary>
        /// 16
        /// </summary>
        public const int LOCK_ON_BULK_LOAD_COLUMN_ID = 16;

        /// <summary>
        /// 17
        /// </summary>
        public const int USES_ANSI_NULLS_COLUMN_ID = 17;

        /// <summary>
        /// 18
        /// </summary>
        public const int IS_REPLICATED_COLUMN_ID = 18;

        /// <summary>
        /// 19
        /// </summary>
        public const int HAS_REPLICATION_FILTER_COLUMN_ID = 19;

        /// <summary>
        /// 20
        /// </summary>
        public const int IS_MERGE_PUBLISHED_COLUMN_ID = 20;

        /// <summary>
        /// 21
        /// </summary>
        public const int IS_SYNC_TRAN_SUBSCRIBED_COLUMN_ID = 21;

        /// <summary>
        /// 22
        /// </summary>
        public const int HAS_UNCHECKED_ASSEMBLY_DATA_COLUMN_ID = 22;

        /// <summary>
        /// 23
        /// </summary>
        public const int TEXT_IN_ROW_LIMIT_COLUMN_ID = 23;

        /// <summary>
        /// 24
        /// </summary>
        public const int LARGE_VALUE_TYPES_OUT_OF_ROW_COLUMN_ID = 24;

        #endregion
    }
}

namespace SelsaRen.Common.SqlServer2005
{
    /// <summary>
    /// [sys].[system_views]
    /// </summary>
	
    public static class SysSystemViewsTraits
    {
        #region Declarations

        /// <summary>
        /// [sys].[system_views]
        /// </summary>
        public const string FULL_NAME = "[sys].[system_views]";

        /// <summary>
        /// -390
        /// </summary>
        public const int ID = -390;

        /// <summary>
        /// sys
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// system_views
        /// </summary>
        public const string NAME = "system_views";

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
        public const int IS_REPLICATED_COLUMN_ID = 13;

        /// <summary>
        /// 14
        /// </summary>
        public const int HAS_REPLICATION_FILTER_COLUMN_ID = 14;

        /// <summary>
        /// 15
        /// </summary>
        public const int HAS_OPAQUE_METADATA_COLUMN_ID = 15;

        /// <summary>
        /// 16
        /// </summary>
        public const int HAS_UNCHECKED_ASSEMBLY_DATA_COLUMN_ID = 16;

        /// <summary>
        /// 17
        /// </summary>
        public const int WITH_CHECK_OPTION_COLUMN_ID = 17;

        /// <summary>
        /// 18
        /// </summary>
        public const int IS_DATE_CORRELATION_VIEW_COLUMN_ID = 18;

        #endregion
    }
}

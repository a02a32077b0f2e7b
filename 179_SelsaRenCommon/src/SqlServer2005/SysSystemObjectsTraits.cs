namespace SelsaRen.Common.SqlServer2005
{
    /// <summary>
    /// [sys].[system_objects]
    /// </summary>
	
    public static class SysSystemObjectsTraits
    {
        #region Declarations

        /// <summary>
        /// [sys].[system_objects]
        /// </summary>
        public const string FULL_NAME = "[sys].[system_objects]";

        /// <summary>
        /// -389
        /// </summary>
        public const int ID = -389;

        /// <summary>
        /// sys
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// system_objects
        /// </summary>
        public const string NAME = "system_objects";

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

        #endregion
    }
}

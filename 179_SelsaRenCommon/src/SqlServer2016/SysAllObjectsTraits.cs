namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Holds constant variables for <see cref="SysAllObjects" />.
    /// </summary>
    public static class SysAllObjectsTraits
    {
        /// <summary>
        /// Equals to "[sys].[all_objects]"
        /// </summary>
        public const string FULL_NAME = "[sys].[all_objects]";
        /// <summary>
        /// Equals to -101
        /// </summary>
        public const int ID = -101;
        /// <summary>
        /// Equals to "sys"
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Equals to "all_objects"
        /// </summary>
        public const string NAME = "all_objects";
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
    }
}

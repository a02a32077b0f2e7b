namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Contains static metadata for [sys].[dm_io_backup_tapes] table
    /// </summary>
    public static class SysDmIoBackupTapesTraits
    {
        /// <summary>
        /// Table full name
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_io_backup_tapes]";
        /// <summary>
        /// Negative system object id. Because it is a const, its value is baked into callers at
        /// compile time.
        /// </summary>
        public const int ID = -238938091;
        /// <summary>
        /// Schema name
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Table name
        /// </summary>
        public const string NAME = "dm_io_backup_tapes";
        /// <summary>
        /// Object type
        /// </summary>
        public const string TYPE = "V";
        /// <summary>
        /// Is system table
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// Is SQL table
        /// </summary>
        public const bool IS_TABLE = false;
        /// <summary>
        /// Is fake table
        /// </summary>
        public const bool IS_FAKE_TABLE = false;
        /// <summary>
        /// Is table valued function
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Columns are 1-based and run from 1 to 18 with no gaps. Inserting a column here would
        /// shift every later id, so entries must follow the server's result order exactly.
        /// </summary>
        public const int PHYSICAL_DEVICE_NAME_COLUMN_ID = 1;
        public const int LOGICAL_DEVICE_NAME_COLUMN_ID = 2;
        /// <summary>
        /// Code and description columns come in adjacent pairs, with the description always at the
        /// code id plus one; for example STATUS 3 and STATUS_DESC 4.
        /// </summary>
        public const int STATUS_COLUMN_ID = 3;
        public const int STATUS_DESC_COLUMN_ID = 4;
        public const int MOUNT_REQUEST_TIME_COLUMN_ID = 5;
        public const int MOUNT_EXPIRATION_TIME_COLUMN_ID = 6;
        public const int DATABASE_NAME_COLUMN_ID = 7;
        public const int SPID_COLUMN_ID = 8;
        public const int COMMAND_COLUMN_ID = 9;
        public const int COMMAND_DESC_COLUMN_ID = 10;
        public const int MEDIA_FAMILY_ID_COLUMN_ID = 11;
        public const int MEDIA_SET_NAME_COLUMN_ID = 12;
        public const int MEDIA_SET_GUID_COLUMN_ID = 13;
        public const int MEDIA_SEQUENCE_NUMBER_COLUMN_ID = 14;
        public const int TAPE_OPERATION_COLUMN_ID = 15;
        public const int TAPE_OPERATION_DESC_COLUMN_ID = 16;
        public const int MOUNT_REQUEST_TYPE_COLUMN_ID = 17;
        public const int MOUNT_REQUEST_TYPE_DESC_COLUMN_ID = 18;
    }
}

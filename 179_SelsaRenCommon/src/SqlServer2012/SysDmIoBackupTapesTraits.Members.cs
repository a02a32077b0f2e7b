/*
 * Constants for dm_io_backup_tapes: names, type code, four flags and eighteen column positions.
 */
namespace SelsaRen.Common.SqlServer2012
{
    // Generated from [sys].[dm_io_backup_tapes]
    public static class SysDmIoBackupTapesTraits
    {
        /// <summary>
        /// Each part is bracketed on its own, so this is "[sys]" and "[dm_io_backup_tapes]" joined
        /// by a dot.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_io_backup_tapes]";
        public const int ID = -238938091;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_io_backup_tapes";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int PHYSICAL_DEVICE_NAME_COLUMN_ID = 1;
        public const int LOGICAL_DEVICE_NAME_COLUMN_ID = 2;
        /// <summary>
        /// Coded columns that have a description take consecutive slots: STATUS at 3 and 4, COMMAND
        /// at 9 and 10, TAPE_OPERATION at 15 and 16, MOUNT_REQUEST_TYPE at 17 and 18.
        /// </summary>
        public const int STATUS_COLUMN_ID = 3;
        public const int STATUS_DESC_COLUMN_ID = 4;
        public const int MOUNT_REQUEST_TIME_COLUMN_ID = 5;
        public const int MOUNT_EXPIRATION_TIME_COLUMN_ID = 6;
        public const int DATABASE_NAME_COLUMN_ID = 7;
        public const int SPID_COLUMN_ID = 8;
        public const int COMMAND_COLUMN_ID = 9;
        public const int COMMAND_DESC_COLUMN_ID = 10;
        /// <summary>
        /// Positions 11 to 14 hold the media set and family columns. SPID at 8 sits between
        /// DATABASE_NAME and COMMAND.
        /// </summary>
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

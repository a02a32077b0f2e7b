/*
 * Holds the bracketed name and parts of [sys].[dm_io_backup_tapes] and the ids of its eighteen
 * columns, numbered 1 to 18. Four of its columns are codes whose description sits at the next id.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmIoBackupTapesTraits
    {
        public const string FULL_NAME = "[sys].[dm_io_backup_tapes]";
        public const int ID = -238938091;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_io_backup_tapes";
        public const string TYPE = "V";
        
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #endregion

        #region ColumnColumn Traits
        /// <summary>
        /// Physical device name is column 1 and logical device name column 2.
        /// </summary>
        public const int PHYSICAL_DEVICE_NAME_COLUMN_ID = 1;

        public const int LOGICAL_DEVICE_NAME_COLUMN_ID = 2;

        /// <summary>
        /// Pairs: status 3/4, command 9/10, tape operation 15/16, mount request type 17/18.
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
        /// Media family id, set name, set GUID and sequence number fill ids 11 to 14 in that order.
        /// </summary>
        public const int MEDIA_FAMILY_ID_COLUMN_ID = 11;

        public const int MEDIA_SET_NAME_COLUMN_ID = 12;

        public const int MEDIA_SET_GUID_COLUMN_ID = 13;

        public const int MEDIA_SEQUENCE_NUMBER_COLUMN_ID = 14;

        public const int TAPE_OPERATION_COLUMN_ID = 15;

        public const int TAPE_OPERATION_DESC_COLUMN_ID = 16;

        public const int MOUNT_REQUEST_TYPE_COLUMN_ID = 17;

        public const int MOUNT_REQUEST_TYPE_DESC_COLUMN_ID = 18;
        #endregion
        
    }
}

/*
 * Holds constant metadata for sys.dm_io_backup_tapes: its quoted name, schema, fixed id, view type
 * code, four flags and the 1-based positions of its 18 columns. Every member is const, so any code
 * that compiled these values in must be rebuilt to see a change.
 */
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;
using System.Data.SqlClient;
namespace SelsaRen.Common.SqlServer2005
{
    // Sys.dm_io_backup_tapes
    public static class SysDmIoBackupTapesTraits
    {
        #region meta information

        public const string FULL_NAME = "[sys].[dm_io_backup_tapes]";
        public const int ID = -238938091;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_io_backup_tapes";
        /// <summary>
        /// "V" is the view type code, so the view is selected from by name with no arguments.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 18 run in column order.
        /// </summary>
        public const int PHYSICAL_DEVICE_NAME_COLUMN_ID = 1;
        public const int LOGICAL_DEVICE_NAME_COLUMN_ID = 2;
        /// <summary>
        /// Code and description columns come in adjacent pairs: status 3 and 4, command 9 and 10,
        /// tape operation 15 and 16, and mount request type 17 and 18. In a 0-based reader the
        /// description in each pair is read at the code's own position value, so
        /// STATUS_DESC_COLUMN_ID 4 is ordinal 3.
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

        #endregion
    }
}

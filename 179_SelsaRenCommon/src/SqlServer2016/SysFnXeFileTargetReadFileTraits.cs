/*
 * Supplies one SQL Server system object's names, ID, type code, four false flags and six column
 * positions from 1 to 6.
 */
using SelsaRen.Common.SqlServer2016;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysFnXeFileTargetReadFileTraits
    {
#region ENUMS

#endregion

#region CONSTANTS
        public const string FULL_NAME = "[sys].[fn_xe_file_target_read_file]";
        public const int ID = -944605812;

        public const string SCHEMA = "sys";
        public const string NAME = "fn_xe_file_target_read_file";
        /// <summary>
        /// "IF" is SQL Server's object type code for an inline table-valued function.
        /// </summary>
        public const string TYPE = "IF";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int MODULE_GUID_COLUMN_ID = 1;
        public const int PACKAGE_GUID_COLUMN_ID = 2;
        public const int OBJECT_NAME_COLUMN_ID = 3;
        public const int EVENT_DATA_COLUMN_ID = 4;
        public const int FILE_NAME_COLUMN_ID = 5;
        /// <summary>
        /// FILE_OFFSET at 6 is the last position.
        /// </summary>
        public const int FILE_OFFSET_COLUMN_ID = 6;
#endregion
    }
}

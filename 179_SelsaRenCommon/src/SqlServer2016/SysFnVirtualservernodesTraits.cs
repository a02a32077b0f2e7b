/*
 * Names one SQL Server system object, records its ID and type code, sets four flags to false and
 * numbers its four columns 1 to 4.
 */
using SelsaRen.Common.SqlServer2016;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysFnVirtualservernodesTraits
    {
#region ENUMS

#endregion

#region CONSTANTS
        public const string FULL_NAME = "[sys].[fn_virtualservernodes]";
        public const int ID = -947370682;

        public const string SCHEMA = "sys";
        public const string NAME = "fn_virtualservernodes";
        public const string TYPE = "TF";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int NODENAME_COLUMN_ID = 1;
        /// <summary>
        /// STATUS at 2 and STATUS_DESCRIPTION at 3 are adjacent positions.
        /// </summary>
        public const int STATUS_COLUMN_ID = 2;
        public const int STATUS_DESCRIPTION_COLUMN_ID = 3;
        public const int IS_CURRENT_OWNER_COLUMN_ID = 4;
#endregion
    }
}

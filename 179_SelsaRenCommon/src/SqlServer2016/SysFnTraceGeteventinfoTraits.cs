/*
 * Names one SQL Server system object, gives its ID and type code, sets four flags to false and
 * places two columns at positions 1 and 2.
 */
using SelsaRen.Common.SqlServer2016;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysFnTraceGeteventinfoTraits
    {
#region ENUMS

#endregion

#region CONSTANTS
        public const string FULL_NAME = "[sys].[fn_trace_geteventinfo]";
        public const int ID = -81646787;

        public const string SCHEMA = "sys";
        public const string NAME = "fn_trace_geteventinfo";
        /// <summary>
        /// "TF" is SQL Server's object type code for a SQL table-valued function.
        /// </summary>
        public const string TYPE = "TF";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int EVENTID_COLUMN_ID = 1;
        public const int COLUMNID_COLUMN_ID = 2;
#endregion
    }
}

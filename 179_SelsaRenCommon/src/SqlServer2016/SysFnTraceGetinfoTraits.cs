/*
 * Supplies one SQL Server system object's names, ID, type code, four false flags, and three column
 * positions numbered 1 to 3.
 */
using SelsaRen.Common.SqlServer2016;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysFnTraceGetinfoTraits
    {
#region ENUMS

#endregion

#region CONSTANTS
        public const string FULL_NAME = "[sys].[fn_trace_getinfo]";
        public const int ID = -905021835;

        public const string SCHEMA = "sys";
        public const string NAME = "fn_trace_getinfo";
        public const string TYPE = "TF";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Positions are one-based, so TRACEID at 1 maps to zero-based index 0.
        /// </summary>
        public const int TRACEID_COLUMN_ID = 1;
        public const int PROPERTY_COLUMN_ID = 2;
        public const int VALUE_COLUMN_ID = 3;
#endregion
    }
}

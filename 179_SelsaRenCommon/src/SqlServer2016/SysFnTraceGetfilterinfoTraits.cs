/*
 * Describes one SQL Server system object with its bracketed and split names, ID, type code, four
 * false flags and four column positions from 1 to 4.
 */
using SelsaRen.Common.SqlServer2016;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysFnTraceGetfilterinfoTraits
    {
#region ENUMS

#endregion

#region CONSTANTS
        public const string FULL_NAME = "[sys].[fn_trace_getfilterinfo]";
        public const int ID = -99011299;

        public const string SCHEMA = "sys";
        public const string NAME = "fn_trace_getfilterinfo";
        public const string TYPE = "TF";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int COLUMNID_COLUMN_ID = 1;
        public const int LOGICAL_OPERATOR_COLUMN_ID = 2;
        public const int COMPARISON_OPERATOR_COLUMN_ID = 3;
        /// <summary>
        /// VALUE at 4 is the highest position and matches the column count.
        /// </summary>
        public const int VALUE_COLUMN_ID = 4;
#endregion
    }
}

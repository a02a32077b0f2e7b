/*
 * Holds constants for the view sys.trace_columns: its bracketed name, object id, type code "V"
 * with every IS_ flag false, and seven column ids from 1 to 7.
 */
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SqlServer2012
{
    public static class SysTraceColumnsTraits
    {
        public const string FULL_NAME = "[sys].[trace_columns]";
        public const int ID = -392289513;
        public const string SCHEMA = "sys";
        public const string NAME = "trace_columns";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// TRACE_COLUMN_ID is column 1 and IS_REPEATED_BASE is column 7; read in this order with a
        /// zero-based ordinal, MAX_SIZE (id 4) is ordinal 3.
        /// </summary>
        public const int TRACE_COLUMN_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int TYPE_NAME_COLUMN_ID = 3;
        public const int MAX_SIZE_COLUMN_ID = 4;
        public const int IS_FILTERABLE_COLUMN_ID = 5;
        public const int IS_REPEATABLE_COLUMN_ID = 6;
        public const int IS_REPEATED_BASE_COLUMN_ID = 7;
    }
}

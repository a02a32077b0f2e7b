/*
 * Identity constants for [sys].[dm_exec_query_optimizer_info] and IDs for its three columns:
 * COUNTER 1, OCCURRENCE 2 and VALUE 3. The const values are compiled into callers, so renumbering
 * one means those callers must be rebuilt.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
    public static partial class SysDmExecQueryOptimizerInfoTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_query_optimizer_info]";
        public const int ID = -917213099;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_query_optimizer_info";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int COUNTER_COLUMN_ID = 1;
        public const int OCCURRENCE_COLUMN_ID = 2;
        public const int VALUE_COLUMN_ID = 3;
    }
}
#pragma warning restore 1591

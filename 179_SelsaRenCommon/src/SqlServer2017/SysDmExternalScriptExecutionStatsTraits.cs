/*
 * Constants for the view [sys].[dm_external_script_execution_stats]: its names, type "V", four
 * false flags and three column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
    using System;

    public static class SysDmExternalScriptExecutionStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_external_script_execution_stats]";

        public const int ID = -720428490;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_external_script_execution_stats";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// LANGUAGE is ordinal 1 here but 2 in SysDmExternalScriptRequestsTraits, so the two
        /// classes' ordinals are not interchangeable.
        /// </summary>
        public const Int32 LANGUAGE_COLUMN_ID = 1;

        public const Int32 COUNTER_NAME_COLUMN_ID = 2;

        public const Int32 COUNTER_VALUE_COLUMN_ID = 3;
    }
}

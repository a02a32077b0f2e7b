/*
 * Holds the identity of [sys].[trace_columns], with ID -392289513 and type "V", and the ordinals
 * of its seven columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysTraceColumnsTraits
    {
        public const string FULL_NAME = "[sys].[trace_columns]";
        public const Int32 ID = -392289513;
        public const string SCHEMA = "sys";
        public const string NAME = "trace_columns";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// TRACE_COLUMN_ID_COLUMN_ID is 1, the ordinal of the column named TRACE_COLUMN_ID. The
        /// same column name sits at ordinal 2 in SysTraceEventBindingsTraits and in
        /// SysTraceSubclassValuesTraits.
        /// </summary>
        public const Int32 TRACE_COLUMN_ID_COLUMN_ID = 1;
        public const Int32 NAME_COLUMN_ID = 2;
        public const Int32 TYPE_NAME_COLUMN_ID = 3;
        public const Int32 MAX_SIZE_COLUMN_ID = 4;
        public const Int32 IS_FILTERABLE_COLUMN_ID = 5;
        public const Int32 IS_REPEATABLE_COLUMN_ID = 6;
        public const Int32 IS_REPEATED_BASE_COLUMN_ID = 7;
    }
}

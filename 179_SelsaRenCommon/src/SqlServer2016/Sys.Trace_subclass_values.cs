/*
 * Holds constants naming [sys].[trace_subclass_values], with type "V", all four flags false, and
 * ordinals for its four columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysTraceSubclassValuesTraits
    {
        public const string FULL_NAME = "[sys].[trace_subclass_values]";
        public const Int32 ID = -171377020;
        public const string SCHEMA = "sys";
        public const string NAME = "trace_subclass_values";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const Int32 TRACE_EVENT_ID_COLUMN_ID = 1;
        public const Int32 TRACE_COLUMN_ID_COLUMN_ID = 2;
        /// <summary>
        /// SUBCLASS_NAME and SUBCLASS_VALUE take 3 and 4. They follow TRACE_EVENT_ID and
        /// TRACE_COLUMN_ID, which keep the same 1 and 2 as in SysTraceEventBindingsTraits.
        /// </summary>
        public const Int32 SUBCLASS_NAME_COLUMN_ID = 3;
        public const Int32 SUBCLASS_VALUE_COLUMN_ID = 4;
    }
}

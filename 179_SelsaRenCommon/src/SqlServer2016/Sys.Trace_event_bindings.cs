/*
 * Holds constants for [sys].[trace_event_bindings]: its name, ID, type "V", false flags, and two
 * column ordinals.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysTraceEventBindingsTraits
    {
        public const string FULL_NAME = "[sys].[trace_event_bindings]";
        public const Int32 ID = -495107132;
        public const string SCHEMA = "sys";
        public const string NAME = "trace_event_bindings";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// There are only two columns, TRACE_EVENT_ID at 1 and TRACE_COLUMN_ID at 2.
        /// SysTraceSubclassValuesTraits uses the same two ordinals for those names.
        /// </summary>
        public const Int32 TRACE_EVENT_ID_COLUMN_ID = 1;
        public const Int32 TRACE_COLUMN_ID_COLUMN_ID = 2;
    }
}

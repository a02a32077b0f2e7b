/*
 * Identifies [sys].[trace_events] by name and by ID -486135952, and numbers its three columns 1 to
 * 3.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysTraceEventsTraits
    {
        public const string FULL_NAME = "[sys].[trace_events]";
        public const Int32 ID = -486135952;
        public const string SCHEMA = "sys";
        public const string NAME = "trace_events";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const Int32 TRACE_EVENT_ID_COLUMN_ID = 1;
        /// <summary>
        /// CATEGORY_ID is 2 here but 1 in SysTraceCategoriesTraits. An ordinal taken from one class
        /// therefore cannot stand in for the other.
        /// </summary>
        public const Int32 CATEGORY_ID_COLUMN_ID = 2;
        public const Int32 NAME_COLUMN_ID = 3;
    }
}

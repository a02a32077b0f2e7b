/*
 * Identifies [sys].[trigger_events], with ID -415, and gives ordinals 1 to 8 for its eight
 * columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysTriggerEventsTraits
    {
        public const string FULL_NAME = "[sys].[trigger_events]";
        public const Int32 ID = -415;
        public const string SCHEMA = "sys";
        public const string NAME = "trigger_events";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const Int32 OBJECT_ID_COLUMN_ID = 1;
        /// <summary>
        /// TYPE at 2 and TYPE_DESC at 3 form an adjacent pair, as do EVENT_GROUP_TYPE at 6 and its
        /// _DESC at 7. TYPE_COLUMN_ID is 2 here, unlike 6 in SysTriggersTraits.
        /// </summary>
        public const Int32 TYPE_COLUMN_ID = 2;
        public const Int32 TYPE_DESC_COLUMN_ID = 3;
        public const Int32 IS_FIRST_COLUMN_ID = 4;
        public const Int32 IS_LAST_COLUMN_ID = 5;
        public const Int32 EVENT_GROUP_TYPE_COLUMN_ID = 6;
        public const Int32 EVENT_GROUP_TYPE_DESC_COLUMN_ID = 7;
        public const Int32 IS_TRIGGER_EVENT_COLUMN_ID = 8;
    }
}

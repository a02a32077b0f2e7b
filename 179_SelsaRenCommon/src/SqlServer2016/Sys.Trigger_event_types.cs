/*
 * Holds constants for [sys].[trigger_event_types]: its name, ID -895863199, type "V", and ordinals
 * for TYPE, TYPE_NAME and PARENT_TYPE.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysTriggerEventTypesTraits
    {
        public const string FULL_NAME = "[sys].[trigger_event_types]";
        public const Int32 ID = -895863199;
        public const string SCHEMA = "sys";
        public const string NAME = "trigger_event_types";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// TYPE_COLUMN_ID is 1, a column ordinal. It is not the TYPE constant "V" above, which is
        /// the object's type code.
        /// </summary>
        public const Int32 TYPE_COLUMN_ID = 1;
        public const Int32 TYPE_NAME_COLUMN_ID = 2;
        public const Int32 PARENT_TYPE_COLUMN_ID = 3;
    }
}

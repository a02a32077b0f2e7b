/*
 * Holds constants describing [sys].[triggers]: its bracketed and split names, ID -412, type "V"
 * with all flags false, and thirteen column ordinals.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysTriggersTraits
    {
        public const string FULL_NAME = "[sys].[triggers]";
        public const Int32 ID = -412;
        public const string SCHEMA = "sys";
        public const string NAME = "triggers";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// NAME and OBJECT_ID take 1 and 2, as in SysTablesTraits and SysViewsTraits. From 3 onward
        /// the numbering differs: PARENT_CLASS takes here the slot that PRINCIPAL_ID has there.
        /// </summary>
        public const Int32 NAME_COLUMN_ID = 1;
        public const Int32 OBJECT_ID_COLUMN_ID = 2;
        public const Int32 PARENT_CLASS_COLUMN_ID = 3;
        public const Int32 PARENT_CLASS_DESC_COLUMN_ID = 4;
        public const Int32 PARENT_ID_COLUMN_ID = 5;
        public const Int32 TYPE_COLUMN_ID = 6;
        public const Int32 TYPE_DESC_COLUMN_ID = 7;
        public const Int32 CREATE_DATE_COLUMN_ID = 8;
        public const Int32 MODIFY_DATE_COLUMN_ID = 9;
        /// <summary>
        /// IS_MS_SHIPPED is 10 here, the same as in SysTablesTraits and SysViewsTraits.
        /// </summary>
        public const Int32 IS_MS_SHIPPED_COLUMN_ID = 10;
        public const Int32 IS_DISABLED_COLUMN_ID = 11;
        public const Int32 IS_NOT_FOR_REPLICATION_COLUMN_ID = 12;
        public const Int32 IS_INSTEAD_OF_TRIGGER_COLUMN_ID = 13;
    }
}

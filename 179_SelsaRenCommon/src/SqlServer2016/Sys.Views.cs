/*
 * Holds constants describing [sys].[views]: its full and split names, ID -387, view type code "V",
 * four false flags, and ordinals 1 to 19 for its columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysViewsTraits
    {
        public const string FULL_NAME = "[sys].[views]";
        public const Int32 ID = -387;
        public const string SCHEMA = "sys";
        public const string NAME = "views";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const Int32 NAME_COLUMN_ID = 1;
        public const Int32 OBJECT_ID_COLUMN_ID = 2;
        public const Int32 PRINCIPAL_ID_COLUMN_ID = 3;
        public const Int32 SCHEMA_ID_COLUMN_ID = 4;
        public const Int32 PARENT_OBJECT_ID_COLUMN_ID = 5;
        public const Int32 TYPE_COLUMN_ID = 6;
        public const Int32 TYPE_DESC_COLUMN_ID = 7;
        public const Int32 CREATE_DATE_COLUMN_ID = 8;
        public const Int32 MODIFY_DATE_COLUMN_ID = 9;
        public const Int32 IS_MS_SHIPPED_COLUMN_ID = 10;
        public const Int32 IS_PUBLISHED_COLUMN_ID = 11;
        public const Int32 IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
        /// <summary>
        /// From 13 onward the list departs from SysTablesTraits. IS_REPLICATED is 13 here but 18
        /// there, and HAS_REPLICATION_FILTER is 14 here but 19 there.
        /// </summary>
        public const Int32 IS_REPLICATED_COLUMN_ID = 13;
        public const Int32 HAS_REPLICATION_FILTER_COLUMN_ID = 14;
        public const Int32 HAS_OPAQUE_METADATA_COLUMN_ID = 15;
        /// <summary>
        /// HAS_UNCHECKED_ASSEMBLY_DATA is 16 here and 22 in SysTablesTraits.
        /// </summary>
        public const Int32 HAS_UNCHECKED_ASSEMBLY_DATA_COLUMN_ID = 16;
        public const Int32 WITH_CHECK_OPTION_COLUMN_ID = 17;
        public const Int32 IS_DATE_CORRELATION_VIEW_COLUMN_ID = 18;
        /// <summary>
        /// IS_TRACKED_BY_CDC is the last ordinal here, at 19, while the same name is 25 in
        /// SysTablesTraits.
        /// </summary>
        public const Int32 IS_TRACKED_BY_CDC_COLUMN_ID = 19;
    }
}

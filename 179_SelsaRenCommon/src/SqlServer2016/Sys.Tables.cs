/*
 * Describes the catalog view [sys].[tables] at compile time: name parts that must agree with
 * FULL_NAME, ID -386, type code "V" with every flag false, and 1-based ordinals for thirty-six
 * columns. Reading the column constants in order gives the sequence they describe.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysTablesTraits
    {
        public const string FULL_NAME = "[sys].[tables]";
        /// <summary>
        /// ID is negative here, as it is for every V-typed object in this set. The S-typed objects
        /// carry small positive IDs.
        /// </summary>
        public const Int32 ID = -386;
        public const string SCHEMA = "sys";
        public const string NAME = "tables";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// The first twelve ordinals, NAME through IS_SCHEMA_PUBLISHED, are the same in
        /// SysViewsTraits. From 13 onward the two classes diverge, so IS_REPLICATED is 18 here but
        /// 13 there.
        /// </summary>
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
        public const Int32 LOB_DATA_SPACE_ID_COLUMN_ID = 13;
        public const Int32 FILESTREAM_DATA_SPACE_ID_COLUMN_ID = 14;
        public const Int32 MAX_COLUMN_ID_USED_COLUMN_ID = 15;
        public const Int32 LOCK_ON_BULK_LOAD_COLUMN_ID = 16;
        public const Int32 USES_ANSI_NULLS_COLUMN_ID = 17;
        public const Int32 IS_REPLICATED_COLUMN_ID = 18;
        public const Int32 HAS_REPLICATION_FILTER_COLUMN_ID = 19;
        public const Int32 IS_MERGE_PUBLISHED_COLUMN_ID = 20;
        public const Int32 IS_SYNC_TRAN_SUBSCRIBED_COLUMN_ID = 21;
        public const Int32 HAS_UNCHECKED_ASSEMBLY_DATA_COLUMN_ID = 22;
        public const Int32 TEXT_IN_ROW_LIMIT_COLUMN_ID = 23;
        public const Int32 LARGE_VALUE_TYPES_OUT_OF_ROW_COLUMN_ID = 24;
        public const Int32 IS_TRACKED_BY_CDC_COLUMN_ID = 25;
        /// <summary>
        /// Several columns come in pairs, each with a _DESC partner at the next ordinal: TYPE 6/7,
        /// LOCK_ESCALATION 26/27, DURABILITY 30/31 and TEMPORAL_TYPE 32/33.
        /// </summary>
        public const Int32 LOCK_ESCALATION_COLUMN_ID = 26;
        public const Int32 LOCK_ESCALATION_DESC_COLUMN_ID = 27;
        public const Int32 IS_FILETABLE_COLUMN_ID = 28;
        public const Int32 IS_MEMORY_OPTIMIZED_COLUMN_ID = 29;
        public const Int32 DURABILITY_COLUMN_ID = 30;
        public const Int32 DURABILITY_DESC_COLUMN_ID = 31;
        public const Int32 TEMPORAL_TYPE_COLUMN_ID = 32;
        public const Int32 TEMPORAL_TYPE_DESC_COLUMN_ID = 33;
        public const Int32 HISTORY_TABLE_ID_COLUMN_ID = 34;
        public const Int32 IS_REMOTE_DATA_ARCHIVE_ENABLED_COLUMN_ID = 35;
        /// <summary>
        /// IS_EXTERNAL, at 36, is the highest ordinal. Because the numbering has no gaps, it also
        /// equals the number of column constants.
        /// </summary>
        public const Int32 IS_EXTERNAL_COLUMN_ID = 36;
    }
}

using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[sequences] object
    /// </summary>
    public static class SysSequencesTraits
    {
        /// <summary>
        /// Keep equal to the bracketed join of SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[sequences]";
        /// <summary>
        /// A negative system object id. Callers hold a compiled-in copy, so a change needs a
        /// rebuild.
        /// </summary>
        public const Int32 ID = (Int32)(-515);
        public const String SCHEMA = "sys";
        public const String NAME = "sequences";
        /// <summary>
        /// The view type code. The object described is the catalog view, not a sequence object
        /// itself.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// Ids 1 to 25 are contiguous. The first twelve columns follow the common object-view
        /// layout (name, object_id, principal_id, schema_id and so on), and the sequence-specific
        /// columns start at start_value, id 13. With columns in catalog order, current_value (24)
        /// is reader ordinal 23.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for name column of [sys].[sequences]
        /// </summary>
        public const Int32 NAME_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for object_id column of [sys].[sequences]
        /// </summary>
        public const Int32 OBJECT_ID_COLUMN_ID = 2;

        /// <summary>
        /// Column ID for principal_id column of [sys].[sequences]
        /// </summary>
        public const Int32 PRINCIPAL_ID_COLUMN_ID = 3;

        /// <summary>
        /// Column ID for schema_id column of [sys].[sequences]
        /// </summary>
        public const Int32 SCHEMA_ID_COLUMN_ID = 4;

        /// <summary>
        /// Column ID for parent_object_id column of [sys].[sequences]
        /// </summary>
        public const Int32 PARENT_OBJECT_ID_COLUMN_ID = 5;

        /// <summary>
        /// Column ID for type column of [sys].[sequences]
        /// </summary>
        public const Int32 TYPE_COLUMN_ID = 6;

        /// <summary>
        /// Column ID for type_desc column of [sys].[sequences]
        /// </summary>
        public const Int32 TYPE_DESC_COLUMN_ID = 7;

        /// <summary>
        /// Column ID for create_date column of [sys].[sequences]
        /// </summary>
        public const Int32 CREATE_DATE_COLUMN_ID = 8;

        /// <summary>
        /// Column ID for modify_date column of [sys].[sequences]
        /// </summary>
        public const Int32 MODIFY_DATE_COLUMN_ID = 9;

        /// <summary>
        /// Column ID for is_ms_shipped column of [sys].[sequences]
        /// </summary>
        public const Int32 IS_MS_SHIPPED_COLUMN_ID = 10;

        /// <summary>
        /// Column ID for is_published column of [sys].[sequences]
        /// </summary>
        public const Int32 IS_PUBLISHED_COLUMN_ID = 11;

        /// <summary>
        /// Column ID for is_schema_published column of [sys].[sequences]
        /// </summary>
        public const Int32 IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;

        /// <summary>
        /// Column ID for start_value column of [sys].[sequences]
        /// </summary>
        public const Int32 START_VALUE_COLUMN_ID = 13;

        /// <summary>
        /// Column ID for increment column of [sys].[sequences]
        /// </summary>
        public const Int32 INCREMENT_COLUMN_ID = 14;

        /// <summary>
        /// Column ID for minimum_value column of [sys].[sequences]
        /// </summary>
        public const Int32 MINIMUM_VALUE_COLUMN_ID = 15;

        /// <summary>
        /// Column ID for maximum_value column of [sys].[sequences]
        /// </summary>
        public const Int32 MAXIMUM_VALUE_COLUMN_ID = 16;

        /// <summary>
        /// Column ID for is_cycling column of [sys].[sequences]
        /// </summary>
        public const Int32 IS_CYCLING_COLUMN_ID = 17;

        /// <summary>
        /// Column ID for is_cached column of [sys].[sequences]
        /// </summary>
        public const Int32 IS_CACHED_COLUMN_ID = 18;

        /// <summary>
        /// Column ID for cache_size column of [sys].[sequences]
        /// </summary>
        public const Int32 CACHE_SIZE_COLUMN_ID = 19;

        /// <summary>
        /// Column ID for system_type_id column of [sys].[sequences]
        /// </summary>
        public const Int32 SYSTEM_TYPE_ID_COLUMN_ID = 20;

        /// <summary>
        /// Column ID for user_type_id column of [sys].[sequences]
        /// </summary>
        public const Int32 USER_TYPE_ID_COLUMN_ID = 21;

        /// <summary>
        /// Column ID for precision column of [sys].[sequences]
        /// </summary>
        public const Int32 PRECISION_COLUMN_ID = 22;

        /// <summary>
        /// Column ID for scale column of [sys].[sequences]
        /// </summary>
        public const Int32 SCALE_COLUMN_ID = 23;

        /// <summary>
        /// Column ID for current_value column of [sys].[sequences]
        /// </summary>
        public const Int32 CURRENT_VALUE_COLUMN_ID = 24;

        /// <summary>
        /// Column ID for is_exhausted column of [sys].[sequences]
        /// </summary>
        public const Int32 IS_EXHAUSTED_COLUMN_ID = 25;
    }
}

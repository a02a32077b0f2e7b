using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[server_triggers] object
    /// </summary>
    public static class SysServerTriggersTraits
    {
        /// <summary>
        /// Keep equal to the bracketed join of SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[server_triggers]";
        /// <summary>
        /// A negative system id, compiled into callers.
        /// </summary>
        public const Int32 ID = (Int32)(-236);
        public const String SCHEMA = "sys";
        public const String NAME = "server_triggers";
        /// <summary>
        /// View type code; the four flags stay false.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// Ids 1 to 11 are contiguous. Ids 1 to 5 share their layout with
        /// server_event_notifications; from id 6 onward the columns differ. For example,
        /// is_disabled (11) is reader ordinal 10 when columns are read in catalog order.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for name column of [sys].[server_triggers]
        /// </summary>
        public const Int32 NAME_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for object_id column of [sys].[server_triggers]
        /// </summary>
        public const Int32 OBJECT_ID_COLUMN_ID = 2;

        /// <summary>
        /// Column ID for parent_class column of [sys].[server_triggers]
        /// </summary>
        public const Int32 PARENT_CLASS_COLUMN_ID = 3;

        /// <summary>
        /// Column ID for parent_class_desc column of [sys].[server_triggers]
        /// </summary>
        public const Int32 PARENT_CLASS_DESC_COLUMN_ID = 4;

        /// <summary>
        /// Column ID for parent_id column of [sys].[server_triggers]
        /// </summary>
        public const Int32 PARENT_ID_COLUMN_ID = 5;

        /// <summary>
        /// Column ID for type column of [sys].[server_triggers]
        /// </summary>
        public const Int32 TYPE_COLUMN_ID = 6;

        /// <summary>
        /// Column ID for type_desc column of [sys].[server_triggers]
        /// </summary>
        public const Int32 TYPE_DESC_COLUMN_ID = 7;

        /// <summary>
        /// Column ID for create_date column of [sys].[server_triggers]
        /// </summary>
        public const Int32 CREATE_DATE_COLUMN_ID = 8;

        /// <summary>
        /// Column ID for modify_date column of [sys].[server_triggers]
        /// </summary>
        public const Int32 MODIFY_DATE_COLUMN_ID = 9;

        /// <summary>
        /// Column ID for is_ms_shipped column of [sys].[server_triggers]
        /// </summary>
        public const Int32 IS_MS_SHIPPED_COLUMN_ID = 10;

        /// <summary>
        /// Column ID for is_disabled column of [sys].[server_triggers]
        /// </summary>
        public const Int32 IS_DISABLED_COLUMN_ID = 11;
    }
}

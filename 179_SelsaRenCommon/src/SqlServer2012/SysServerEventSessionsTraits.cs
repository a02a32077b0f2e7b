using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[server_event_sessions] object
    /// </summary>
    public static class SysServerEventSessionsTraits
    {
        /// <summary>
        /// Keep equal to the bracketed join of SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[server_event_sessions]";
        /// <summary>
        /// A negative system id. This is the parent view of the -248 to -251 session views.
        /// </summary>
        public const Int32 ID = (Int32)(-252);
        public const String SCHEMA = "sys";
        public const String NAME = "server_event_sessions";
        /// <summary>
        /// View type code; the flags stay false.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// Ids 1 to 11 are contiguous. Each *_desc column directly follows its code column: 3 then
        /// 4, and 8 then 9. For example, startup_state (11) is reader ordinal 10 when columns are
        /// read in catalog order.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for event_session_id column of [sys].[server_event_sessions]
        /// </summary>
        public const Int32 EVENT_SESSION_ID_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for name column of [sys].[server_event_sessions]
        /// </summary>
        public const Int32 NAME_COLUMN_ID = 2;

        /// <summary>
        /// Column ID for event_retention_mode column of [sys].[server_event_sessions]
        /// </summary>
        public const Int32 EVENT_RETENTION_MODE_COLUMN_ID = 3;

        /// <summary>
        /// Column ID for event_retention_mode_desc column of [sys].[server_event_sessions]
        /// </summary>
        public const Int32 EVENT_RETENTION_MODE_DESC_COLUMN_ID = 4;

        /// <summary>
        /// Column ID for max_dispatch_latency column of [sys].[server_event_sessions]
        /// </summary>
        public const Int32 MAX_DISPATCH_LATENCY_COLUMN_ID = 5;

        /// <summary>
        /// Column ID for max_memory column of [sys].[server_event_sessions]
        /// </summary>
        public const Int32 MAX_MEMORY_COLUMN_ID = 6;

        /// <summary>
        /// Column ID for max_event_size column of [sys].[server_event_sessions]
        /// </summary>
        public const Int32 MAX_EVENT_SIZE_COLUMN_ID = 7;

        /// <summary>
        /// Column ID for memory_partition_mode column of [sys].[server_event_sessions]
        /// </summary>
        public const Int32 MEMORY_PARTITION_MODE_COLUMN_ID = 8;

        /// <summary>
        /// Column ID for memory_partition_mode_desc column of [sys].[server_event_sessions]
        /// </summary>
        public const Int32 MEMORY_PARTITION_MODE_DESC_COLUMN_ID = 9;

        /// <summary>
        /// Column ID for track_causality column of [sys].[server_event_sessions]
        /// </summary>
        public const Int32 TRACK_CAUSALITY_COLUMN_ID = 10;

        /// <summary>
        /// Column ID for startup_state column of [sys].[server_event_sessions]
        /// </summary>
        public const Int32 STARTUP_STATE_COLUMN_ID = 11;
    }
}

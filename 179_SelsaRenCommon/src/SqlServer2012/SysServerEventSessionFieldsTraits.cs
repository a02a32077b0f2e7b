using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[server_event_session_fields] object
    /// </summary>
    public static class SysServerEventSessionFieldsTraits
    {
        /// <summary>
        /// Keep equal to the bracketed join of SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[server_event_session_fields]";
        /// <summary>
        /// A negative system id within the event-session block.
        /// </summary>
        public const Int32 ID = (Int32)(-250);
        public const String SCHEMA = "sys";
        public const String NAME = "server_event_session_fields";
        /// <summary>
        /// View type code; the flags stay false.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// Ids 1 to 4 are contiguous. Column 2 is object_id here, not event_id, so positional
        /// readers shared with the other session views break at this column.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for event_session_id column of [sys].[server_event_session_fields]
        /// </summary>
        public const Int32 EVENT_SESSION_ID_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for object_id column of [sys].[server_event_session_fields]
        /// </summary>
        public const Int32 OBJECT_ID_COLUMN_ID = 2;

        /// <summary>
        /// Column ID for name column of [sys].[server_event_session_fields]
        /// </summary>
        public const Int32 NAME_COLUMN_ID = 3;

        /// <summary>
        /// Column ID for value column of [sys].[server_event_session_fields]
        /// </summary>
        public const Int32 VALUE_COLUMN_ID = 4;
    }
}

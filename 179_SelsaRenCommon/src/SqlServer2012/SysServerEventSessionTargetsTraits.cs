using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[server_event_session_targets] object
    /// </summary>
    public static class SysServerEventSessionTargetsTraits
    {
        /// <summary>
        /// Keep equal to the bracketed join of SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[server_event_session_targets]";
        /// <summary>
        /// A negative system id within the event-session block.
        /// </summary>
        public const Int32 ID = (Int32)(-251);
        public const String SCHEMA = "sys";
        public const String NAME = "server_event_session_targets";
        /// <summary>
        /// View type code; the four flags stay false.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// Ids 1 to 5 are contiguous. target_id at id 2 is the only column that differs from
        /// server_event_session_actions.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for event_session_id column of [sys].[server_event_session_targets]
        /// </summary>
        public const Int32 EVENT_SESSION_ID_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for target_id column of [sys].[server_event_session_targets]
        /// </summary>
        public const Int32 TARGET_ID_COLUMN_ID = 2;

        /// <summary>
        /// Column ID for name column of [sys].[server_event_session_targets]
        /// </summary>
        public const Int32 NAME_COLUMN_ID = 3;

        /// <summary>
        /// Column ID for package column of [sys].[server_event_session_targets]
        /// </summary>
        public const Int32 PACKAGE_COLUMN_ID = 4;

        /// <summary>
        /// Column ID for module column of [sys].[server_event_session_targets]
        /// </summary>
        public const Int32 MODULE_COLUMN_ID = 5;
    }
}

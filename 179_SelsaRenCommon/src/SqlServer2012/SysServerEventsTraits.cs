using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[server_events] object
    /// </summary>
    public static class SysServerEventsTraits
    {
        /// <summary>
        /// Keep equal to the bracketed join of SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[server_events]";
        /// <summary>
        /// A negative system id, compiled into callers.
        /// </summary>
        public const Int32 ID = (Int32)(-234);
        public const String SCHEMA = "sys";
        public const String NAME = "server_events";
        /// <summary>
        /// View type code; the four flags stay false.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// Ids 1 to 4 match server_trigger_events. There, is_first and is_last are inserted at 5
        /// and 6, so event_group_type moves from 5 here to 7 there.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for object_id column of [sys].[server_events]
        /// </summary>
        public const Int32 OBJECT_ID_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for type column of [sys].[server_events]
        /// </summary>
        public const Int32 TYPE_COLUMN_ID = 2;

        /// <summary>
        /// Column ID for type_desc column of [sys].[server_events]
        /// </summary>
        public const Int32 TYPE_DESC_COLUMN_ID = 3;

        /// <summary>
        /// Column ID for is_trigger_event column of [sys].[server_events]
        /// </summary>
        public const Int32 IS_TRIGGER_EVENT_COLUMN_ID = 4;

        /// <summary>
        /// Column ID for event_group_type column of [sys].[server_events]
        /// </summary>
        public const Int32 EVENT_GROUP_TYPE_COLUMN_ID = 5;

        /// <summary>
        /// Column ID for event_group_type_desc column of [sys].[server_events]
        /// </summary>
        public const Int32 EVENT_GROUP_TYPE_DESC_COLUMN_ID = 6;
    }
}

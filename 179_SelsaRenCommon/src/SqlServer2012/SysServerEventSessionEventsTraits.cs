using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[server_event_session_events] object
    /// </summary>
    public static class SysServerEventSessionEventsTraits
    {
        /// <summary>
        /// Keep equal to the bracketed join of SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[server_event_session_events]";
        /// <summary>
        /// A negative system id within the event-session block.
        /// </summary>
        public const Int32 ID = (Int32)(-249);
        public const String SCHEMA = "sys";
        public const String NAME = "server_event_session_events";
        /// <summary>
        /// View type code; the four flags stay false.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// Ids 1 to 5 match server_event_session_actions. Ids 6 and 7 add the predicate in text and
        /// XML form. For example, predicate_xml (7) is reader ordinal 6.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for event_session_id column of [sys].[server_event_session_events]
        /// </summary>
        public const Int32 EVENT_SESSION_ID_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for event_id column of [sys].[server_event_session_events]
        /// </summary>
        public const Int32 EVENT_ID_COLUMN_ID = 2;

        /// <summary>
        /// Column ID for name column of [sys].[server_event_session_events]
        /// </summary>
        public const Int32 NAME_COLUMN_ID = 3;

        /// <summary>
        /// Column ID for package column of [sys].[server_event_session_events]
        /// </summary>
        public const Int32 PACKAGE_COLUMN_ID = 4;

        /// <summary>
        /// Column ID for module column of [sys].[server_event_session_events]
        /// </summary>
        public const Int32 MODULE_COLUMN_ID = 5;

        /// <summary>
        /// Column ID for predicate column of [sys].[server_event_session_events]
        /// </summary>
        public const Int32 PREDICATE_COLUMN_ID = 6;

        /// <summary>
        /// Column ID for predicate_xml column of [sys].[server_event_session_events]
        /// </summary>
        public const Int32 PREDICATE_XML_COLUMN_ID = 7;
    }
}

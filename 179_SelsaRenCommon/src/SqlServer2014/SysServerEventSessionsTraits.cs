/*
 * Provides const metadata for sys.server_event_sessions: bracketed and split names, an ID, a type
 * code, four kind flags set to false and eleven column positions.
 */
using System.Diagnostics.CodeAnalysis;



namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Static class representing [sys].[server_event_sessions] view and its traits (columns, etc.).
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class SysServerEventSessionsTraits
    {
        public const string FULL_NAME = "[sys].[server_event_sessions]";

        public const int ID = -252;

        public const string SCHEMA = "sys";
        public const string NAME = "server_event_sessions";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const int EVENT_SESSION_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        /// <summary>
        /// Two code and description pairs sit next to each other, code first: retention mode at 3
        /// and 4, and memory partition mode at 8 and 9.
        /// </summary>
        public const int EVENT_RETENTION_MODE_COLUMN_ID = 3;
        public const int EVENT_RETENTION_MODE_DESC_COLUMN_ID = 4;
        public const int MAX_DISPATCH_LATENCY_COLUMN_ID = 5;
        public const int MAX_MEMORY_COLUMN_ID = 6;
        public const int MAX_EVENT_SIZE_COLUMN_ID = 7;
        public const int MEMORY_PARTITION_MODE_COLUMN_ID = 8;
        public const int MEMORY_PARTITION_MODE_DESC_COLUMN_ID = 9;
        public const int TRACK_CAUSALITY_COLUMN_ID = 10;
        /// <summary>
        /// STARTUP_STATE at 11 is the last position, so positions 1 to 11 describe the view with no
        /// gaps.
        /// </summary>
        public const int STARTUP_STATE_COLUMN_ID = 11;
    }

}

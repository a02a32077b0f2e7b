/*
 * Gives const metadata for sys.server_trigger_events: names, an ID, a type code, kind flags and
 * eight 1-based column positions.
 */
using System.Diagnostics.CodeAnalysis;



namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Static class representing [sys].[server_trigger_events] view and its traits (columns, etc.).
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class SysServerTriggerEventsTraits
    {
        /// <summary>
        /// The bracketed form of SCHEMA and NAME, kept as a separate literal.
        /// </summary>
        public const string FULL_NAME = "[sys].[server_trigger_events]";

        public const int ID = -237;

        public const string SCHEMA = "sys";
        public const string NAME = "server_trigger_events";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int TYPE_COLUMN_ID = 2;
        /// <summary>
        /// TYPE_DESC directly follows TYPE, code first.
        /// </summary>
        public const int TYPE_DESC_COLUMN_ID = 3;
        public const int IS_TRIGGER_EVENT_COLUMN_ID = 4;
        /// <summary>
        /// IS_FIRST and IS_LAST at 5 and 6 push the event group columns to 7 and 8, two places
        /// later than in the server events traits.
        /// </summary>
        public const int IS_FIRST_COLUMN_ID = 5;
        public const int IS_LAST_COLUMN_ID = 6;
        public const int EVENT_GROUP_TYPE_COLUMN_ID = 7;
        public const int EVENT_GROUP_TYPE_DESC_COLUMN_ID = 8;
    }

}

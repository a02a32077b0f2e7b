/*
 * Gives const metadata for sys.server_events: names, an ID, a type code, kind flags and six
 * 1-based column positions.
 */
using System.Diagnostics.CodeAnalysis;



namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Static class representing [sys].[server_events] view and its traits (columns, etc.).
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class SysServerEventsTraits
    {
        public const string FULL_NAME = "[sys].[server_events]";

        public const int ID = -234;

        public const string SCHEMA = "sys";
        public const string NAME = "server_events";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int TYPE_COLUMN_ID = 2;
        public const int TYPE_DESC_COLUMN_ID = 3;
        public const int IS_TRIGGER_EVENT_COLUMN_ID = 4;
        /// <summary>
        /// The first four positions match the server trigger events traits, but EVENT_GROUP_TYPE is
        /// 5 here and 7 there, because that class puts IS_FIRST and IS_LAST at 5 and 6.
        /// </summary>
        public const int EVENT_GROUP_TYPE_COLUMN_ID = 5;
        public const int EVENT_GROUP_TYPE_DESC_COLUMN_ID = 6;
    }

}

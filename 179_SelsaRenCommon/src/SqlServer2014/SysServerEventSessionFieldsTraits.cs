/*
 * Supplies const metadata for sys.server_event_session_fields: names, an ID, a type code, kind
 * flags and four column positions.
 */
using System.Diagnostics.CodeAnalysis;



namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Static class representing [sys].[server_event_session_fields] view and its traits (columns, etc.).
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class SysServerEventSessionFieldsTraits
    {
        public const string FULL_NAME = "[sys].[server_event_session_fields]";

        /// <summary>
        /// Negative, like the IDs of the other traits classes here, and not shared with any of
        /// them.
        /// </summary>
        public const int ID = -250;

        public const string SCHEMA = "sys";
        public const string NAME = "server_event_session_fields";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const int EVENT_SESSION_ID_COLUMN_ID = 1;
        /// <summary>
        /// OBJECT_ID takes position 2, the slot that EVENT_ID or TARGET_ID holds in the session
        /// actions, events and targets traits.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int VALUE_COLUMN_ID = 4;
    }

}

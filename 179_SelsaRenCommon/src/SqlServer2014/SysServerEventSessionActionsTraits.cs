/*
 * Holds const metadata for sys.server_event_session_actions: quoted and split names, an ID, a type
 * code, kind flags and five column positions.
 */
using System.Diagnostics.CodeAnalysis;



namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Static class representing [sys].[server_event_session_actions] view and its traits (columns, etc.).
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class SysServerEventSessionActionsTraits
    {
        public const string FULL_NAME = "[sys].[server_event_session_actions]";

        public const int ID = -248;

        public const string SCHEMA = "sys";
        public const string NAME = "server_event_session_actions";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const int EVENT_SESSION_ID_COLUMN_ID = 1;
        /// <summary>
        /// Positions 1, 3, 4 and 5 have the same names in the session events and session targets
        /// traits; position 2 is EVENT_ID here and in events, but TARGET_ID in targets.
        /// </summary>
        public const int EVENT_ID_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int PACKAGE_COLUMN_ID = 4;
        public const int MODULE_COLUMN_ID = 5;
    }

}

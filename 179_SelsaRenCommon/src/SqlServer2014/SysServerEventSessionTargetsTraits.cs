/*
 * Holds const metadata for sys.server_event_session_targets, with the 1-based positions of five
 * columns for direct reading.
 */
using System.Diagnostics.CodeAnalysis;



namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Static class representing [sys].[server_event_session_targets] view and its traits (columns, etc.).
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class SysServerEventSessionTargetsTraits
    {
        public const string FULL_NAME = "[sys].[server_event_session_targets]";

        public const int ID = -251;

        public const string SCHEMA = "sys";
        public const string NAME = "server_event_session_targets";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const int EVENT_SESSION_ID_COLUMN_ID = 1;
        /// <summary>
        /// TARGET_ID at 2 takes the place of the EVENT_ID found at that position in the session
        /// actions traits; the other four names keep the same positions.
        /// </summary>
        public const int TARGET_ID_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int PACKAGE_COLUMN_ID = 4;
        /// <summary>
        /// Fifth and last column.
        /// </summary>
        public const int MODULE_COLUMN_ID = 5;
    }

}

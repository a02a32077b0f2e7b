/*
 * Holds const metadata for sys.server_audit_specifications, including the positions of its six
 * columns, for callers to read directly.
 */
using System.Diagnostics.CodeAnalysis;



namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Static class representing [sys].[server_audit_specifications] view and its traits (columns, etc.).
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class SysServerAuditSpecificationsTraits
    {
        /// <summary>
        /// Kept as a separate literal, so it must be updated together with SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[server_audit_specifications]";

        public const int ID = -261;

        public const string SCHEMA = "sys";
        public const string NAME = "server_audit_specifications";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const int SERVER_SPECIFICATION_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int CREATE_DATE_COLUMN_ID = 3;
        public const int MODIFY_DATE_COLUMN_ID = 4;
        public const int AUDIT_GUID_COLUMN_ID = 5;
        /// <summary>
        /// Sixth and last of the gap-free positions; the same-named constant in the server audits
        /// traits is 11, so each view needs its own class.
        /// </summary>
        public const int IS_STATE_ENABLED_COLUMN_ID = 6;
    }

}

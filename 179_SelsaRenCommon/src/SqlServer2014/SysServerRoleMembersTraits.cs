/*
 * Holds const metadata for sys.server_role_members: names, an ID, a type code, kind flags and two
 * column positions.
 */
using System.Diagnostics.CodeAnalysis;



namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Static class representing [sys].[server_role_members] view and its traits (columns, etc.).
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class SysServerRoleMembersTraits
    {
        public const string FULL_NAME = "[sys].[server_role_members]";

        public const int ID = -218;

        public const string SCHEMA = "sys";
        public const string NAME = "server_role_members";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Both columns hold principal IDs; the role comes first at 1 and the member second at 2,
        /// so swapping these constants swaps the two sides of each row.
        /// </summary>
        public const int ROLE_PRINCIPAL_ID_COLUMN_ID = 1;
        public const int MEMBER_PRINCIPAL_ID_COLUMN_ID = 2;
    }

}

/*
 * Supplies const metadata for sys.server_permissions: quoted and split names, an ID, a type code,
 * kind flags and ten column positions.
 */
using System.Diagnostics.CodeAnalysis;



namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Static class representing [sys].[server_permissions] view and its traits (columns, etc.).
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class SysServerPermissionsTraits
    {
        public const string FULL_NAME = "[sys].[server_permissions]";

        public const int ID = -219;

        public const string SCHEMA = "sys";
        public const string NAME = "server_permissions";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// CLASS comes before CLASS_DESC here, the opposite order to the securable classes traits,
        /// where the description is 1 and the code is 2.
        /// </summary>
        public const int CLASS_COLUMN_ID = 1;
        public const int CLASS_DESC_COLUMN_ID = 2;
        public const int MAJOR_ID_COLUMN_ID = 3;
        public const int MINOR_ID_COLUMN_ID = 4;
        /// <summary>
        /// Grantee and grantor principal IDs take positions 5 and 6, and STATE and STATE_DESC close
        /// the list at 9 and 10.
        /// </summary>
        public const int GRANTEE_PRINCIPAL_ID_COLUMN_ID = 5;
        public const int GRANTOR_PRINCIPAL_ID_COLUMN_ID = 6;
        public const int TYPE_COLUMN_ID = 7;
        public const int PERMISSION_NAME_COLUMN_ID = 8;
        public const int STATE_COLUMN_ID = 9;
        public const int STATE_DESC_COLUMN_ID = 10;
    }

}

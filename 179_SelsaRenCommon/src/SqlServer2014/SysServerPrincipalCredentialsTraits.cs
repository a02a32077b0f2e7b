/*
 * Holds const metadata for sys.server_principal_credentials: names, an ID, a type code, kind flags
 * and two column positions.
 */
using System.Diagnostics.CodeAnalysis;



namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Static class representing [sys].[server_principal_credentials] view and its traits (columns, etc.).
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class SysServerPrincipalCredentialsTraits
    {
        /// <summary>
        /// Typed out separately from SCHEMA and NAME, so all three change together.
        /// </summary>
        public const string FULL_NAME = "[sys].[server_principal_credentials]";

        public const int ID = -257;

        public const string SCHEMA = "sys";
        public const string NAME = "server_principal_credentials";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// PRINCIPAL_ID is 1 and CREDENTIAL_ID is 2 here, whereas the server principals traits
        /// place them at 2 and 11.
        /// </summary>
        public const int PRINCIPAL_ID_COLUMN_ID = 1;
        public const int CREDENTIAL_ID_COLUMN_ID = 2;
    }

}

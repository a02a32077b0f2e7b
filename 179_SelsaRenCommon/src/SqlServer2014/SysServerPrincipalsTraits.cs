/*
 * Provides const metadata for sys.server_principals: bracketed and split names, an ID, a type
 * code, four false kind flags and thirteen 1-based column positions.
 */
using System.Diagnostics.CodeAnalysis;



namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Static class representing [sys].[server_principals] view and its traits (columns, etc.).
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class SysServerPrincipalsTraits
    {
        public const string FULL_NAME = "[sys].[server_principals]";

        public const int ID = -217;

        public const string SCHEMA = "sys";
        public const string NAME = "server_principals";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// NAME is column 1 and PRINCIPAL_ID column 2; the credentials and role-members traits put
        /// their principal columns at other positions, so each constant belongs only to this class.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int PRINCIPAL_ID_COLUMN_ID = 2;
        public const int SID_COLUMN_ID = 3;
        public const int TYPE_COLUMN_ID = 4;
        public const int TYPE_DESC_COLUMN_ID = 5;
        public const int IS_DISABLED_COLUMN_ID = 6;
        public const int CREATE_DATE_COLUMN_ID = 7;
        public const int MODIFY_DATE_COLUMN_ID = 8;
        public const int DEFAULT_DATABASE_NAME_COLUMN_ID = 9;
        public const int DEFAULT_LANGUAGE_NAME_COLUMN_ID = 10;
        public const int CREDENTIAL_ID_COLUMN_ID = 11;
        public const int OWNING_PRINCIPAL_ID_COLUMN_ID = 12;
        /// <summary>
        /// IS_FIXED_ROLE at 13 ends the gap-free run that starts at 1.
        /// </summary>
        public const int IS_FIXED_ROLE_COLUMN_ID = 13;
    }

}

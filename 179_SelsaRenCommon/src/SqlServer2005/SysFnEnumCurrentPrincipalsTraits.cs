/*
 * Lists compile-time constants for sys.fn_EnumCurrentPrincipals: its name parts, id, type code,
 * four false flags, and the one-based ordinals 1 to 4 of its result columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysFnEnumCurrentPrincipalsTraits
    {
        public const string FULL_NAME = "[sys].[fn_EnumCurrentPrincipals]";
        public const int ID = -485928087;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_EnumCurrentPrincipals";
        /// <summary>
        /// "TF" is the sys.objects code for a multi-statement table-valued function.
        /// </summary>
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int DB_NAME_COLUMN_ID = 1;
        public const int CURRENT_PRINCIPAL_COLUMN_ID = 2;
        public const int MIRRORING_ROLE_COLUMN_ID = 3;
        public const int MIRRORING_STATE_COLUMN_ID = 4;
    }
}

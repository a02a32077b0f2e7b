/*
 * Holds constants for the [sys].[sysdepends] view: identity, four flags all false, and positions 1
 * to 11.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysSysdependsTraits
    {
        public const string FULL_NAME = "[sys].[sysdepends]";
        public const int ID = -130;
        public const string SCHEMA = "sys";
        public const string NAME = "sysdepends";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Columns come in pairs with distinct positions, ID (1) with DEPID (2) and NUMBER (3) with
        /// DEPNUMBER (4), so the plain and DEP-prefixed forms must not be swapped.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int DEPID_COLUMN_ID = 2;
        public const int NUMBER_COLUMN_ID = 3;
        public const int DEPNUMBER_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        public const int DEPTYPE_COLUMN_ID = 6;
        public const int DEPDBID_COLUMN_ID = 7;
        public const int DEPSITEID_COLUMN_ID = 8;
        /// <summary>
        /// SELALL, RESULTOBJ and READOBJ take the last three positions, 9 to 11.
        /// </summary>
        public const int SELALL_COLUMN_ID = 9;
        public const int RESULTOBJ_COLUMN_ID = 10;
        public const int READOBJ_COLUMN_ID = 11;
    }
}

/*
 * Defines compile-time constants for [sys].[sysrowsets]: its bracketed full name and separate
 * schema and name, its object id, its type code, four classification flags and the 1-based
 * position of each of its 18 columns. Callers can use these constants in place of literal strings
 * and numbers for the object and its columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    public static class SysSysrowsetsTraits
    {
        /// <summary>
        /// Equals "[" + SCHEMA + "].[" + NAME + "]", so edit all three together or the full and
        /// split forms will name different objects.
        /// </summary>
        public const string FULL_NAME = "[sys].[sysrowsets]";

        public const int ID = 5;

        public const string SCHEMA = "sys";

        public const string NAME = "sysrowsets";

        public const string TYPE = "S";

        public const bool IS_SYSTEM_TABLE = true;

        public const bool IS_TABLE = true;

        public const bool IS_FAKE_TABLE = true;

        public const bool IS_TABLE_FUNCTION = true;

        public const int ROWSETID_COLUMN_ID = 1;

        public const int OWNERTYPE_COLUMN_ID = 2;

        public const int IDMAJOR_COLUMN_ID = 3;

        public const int IDMINOR_COLUMN_ID = 4;

        public const int NUMPART_COLUMN_ID = 5;

        public const int STATUS_COLUMN_ID = 6;

        public const int FGIDFS_COLUMN_ID = 7;

        public const int RCROWS_COLUMN_ID = 8;

        public const int CMPRLEVEL_COLUMN_ID = 9;

        public const int FILLFACT_COLUMN_ID = 10;

        public const int MAXNULLBIT_COLUMN_ID = 11;

        public const int MAXLEAF_COLUMN_ID = 12;

        public const int MAXINT_COLUMN_ID = 13;

        public const int MINLEAF_COLUMN_ID = 14;

        public const int MININT_COLUMN_ID = 15;

        public const int RSGUID_COLUMN_ID = 16;

        public const int LOCKRES_COLUMN_ID = 17;

        public const int DBFRAGID_COLUMN_ID = 18;
    }
}

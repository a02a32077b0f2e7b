/*
 * Constants for the system table [sys].[sysrowsets], object ID 5, type "S" with all four flags
 * true, and IDs 1 to 18 for its columns. As in the other classes here, FULL_NAME repeats SCHEMA
 * and NAME, and each value is inlined at compile time into any code that uses it.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysSysrowsetsTraits
    {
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
        /// <summary>
        /// SCOPE_ID, at 18, is the last ID and so the count of columns listed.
        /// </summary>
        public const int SCOPE_ID_COLUMN_ID = 18;
    }
}

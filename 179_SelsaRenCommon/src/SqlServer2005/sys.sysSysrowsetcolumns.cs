/*
 * Describes sysrowsetcolumns in the sys schema as an "S" object whose four flags are all true,
 * with its quoted full name, ID, and ordinals 1 to 6 for its columns.
 */
namespace SelsaRen.Common.SqlServer2005 {
    public static class SysSysrowsetcolumnsTraits {
        public const string FULL_NAME = @"[sys].[sysrowsetcolumns]";
        public const int ID = 4;
        public const string SCHEMA = @"sys";
        public const string NAME = @"sysrowsetcolumns";
        public const string TYPE = @"S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// The first two ordinals name the rowsetid and rowsetcolid columns; hobtcolid, status,
        /// rcmodified and maxinrowlen follow at 3 to 6.
        /// </summary>
        public const int ROWSETID_COLUMN_ID = 1;
        public const int ROWSETCOLID_COLUMN_ID = 2;
        public const int HOBTCOLID_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        public const int RCMODIFIED_COLUMN_ID = 5;
        public const int MAXINROWLEN_COLUMN_ID = 6;
    }
}

/*
 * Holds sysrowsetrefs in the sys schema as an "S" object with all four flags true, its quoted
 * name, ID, and five column ordinals.
 */
namespace SelsaRen.Common.SqlServer2005 {
    public static class SysSysrowsetrefsTraits {
        public const string FULL_NAME = @"[sys].[sysrowsetrefs]";
        public const int ID = 65;
        public const string SCHEMA = @"sys";
        public const string NAME = @"sysrowsetrefs";
        public const string TYPE = @"S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// Ordinals 1 to 5 are class, objid, indexid, rowsetnum and rowsetid, in that order.
        /// </summary>
        public const int CLASS_COLUMN_ID = 1;
        public const int OBJID_COLUMN_ID = 2;
        public const int INDEXID_COLUMN_ID = 3;
        public const int ROWSETNUM_COLUMN_ID = 4;
        public const int ROWSETID_COLUMN_ID = 5;
    }
}

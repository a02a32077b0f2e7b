/*
 * Supplies constants for the SQL Server system table sys.sysxmlplacement: its quoted and bare
 * names, identifier 93, type code S, four flags that are all true, and ordinals 1 to 7 for its
 * seven columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// 
    /// sys.sysxmlplacement
    /// 
    /// </summary>
    public static class SysSysxmlplacementTraits
    {
        public const string FULL_NAME = "[sys].[sysxmlplacement]";
        public const int ID = 93;
        public const string SCHEMA = "sys";
        public const string NAME = "sysxmlplacement";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int PLACINGID_COLUMN_ID = 1;
        public const int ORDINAL_COLUMN_ID = 2;
        public const int PLACEDID_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        /// <summary>
        /// MINOCCUR and MAXOCCUR are at ordinals 5 and 6. A reader that counts positions from zero
        /// would use 4 and 5.
        /// </summary>
        public const int MINOCCUR_COLUMN_ID = 5;
        public const int MAXOCCUR_COLUMN_ID = 6;
        public const int DEFVAL_COLUMN_ID = 7;
    }
}

/*
 * Supplies constants for the SQL Server system table sys.sysxprops: its quoted and bare names,
 * identifier 49, type code S, four flags all true, and ordinals 1 to 5 for its five columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// 
    /// sys.sysxprops
    /// 
    /// </summary>
    public static class SysSysxpropsTraits
    {
        public const string FULL_NAME = "[sys].[sysxprops]";
        public const int ID = 49;
        public const string SCHEMA = "sys";
        public const string NAME = "sysxprops";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int CLASS_COLUMN_ID = 1;
        /// <summary>
        /// ID_COLUMN_ID is ordinal 2, the second column. It is not the table identifier 49 held in
        /// ID.
        /// </summary>
        public const int ID_COLUMN_ID = 2;
        public const int SUBID_COLUMN_ID = 3;
        public const int NAME_COLUMN_ID = 4;
        public const int VALUE_COLUMN_ID = 5;
    }
}

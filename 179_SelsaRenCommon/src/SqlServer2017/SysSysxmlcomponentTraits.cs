/*
 * Names the SQL Server system table sys.sysxmlcomponent, tags it with type code S and four flags
 * that are all true, and gives each of its twelve columns a 1-based ordinal, numbered 1 to 12 in
 * declaration order.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// 
    /// sys.sysxmlcomponent
    /// 
    /// </summary>
    public static class SysSysxmlcomponentTraits
    {
        public const string FULL_NAME = "[sys].[sysxmlcomponent]";
        /// <summary>
        /// ID is the table's identifier, 91, and has no link to ID_COLUMN_ID, which is ordinal 1 of
        /// the first column.
        /// </summary>
        public const int ID = 91;
        public const string SCHEMA = "sys";
        public const string NAME = "sysxmlcomponent";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int ID_COLUMN_ID = 1;
        public const int XSDID_COLUMN_ID = 2;
        public const int URIORD_COLUMN_ID = 3;
        public const int QUAL_COLUMN_ID = 4;
        public const int NAMEID_COLUMN_ID = 5;
        public const int SYMSPACE_COLUMN_ID = 6;
        public const int NMSCOPE_COLUMN_ID = 7;
        public const int KIND_COLUMN_ID = 8;
        public const int DERIV_COLUMN_ID = 9;
        public const int STATUS_COLUMN_ID = 10;
        public const int ENUM_COLUMN_ID = 11;
        public const int DEFVAL_COLUMN_ID = 12;
    }
}

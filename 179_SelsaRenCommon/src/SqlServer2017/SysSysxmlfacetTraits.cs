/*
 * Supplies constants for the SQL Server system table sys.sysxmlfacet: its quoted and bare names,
 * identifier 92, type code S, four flags all set to true, and ordinals 1 to 5 for its five
 * columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// 
    /// sys.sysxmlfacet
    /// 
    /// </summary>
    public static class SysSysxmlfacetTraits
    {
        public const string FULL_NAME = "[sys].[sysxmlfacet]";
        public const int ID = 92;
        public const string SCHEMA = "sys";
        public const string NAME = "sysxmlfacet";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int COMPID_COLUMN_ID = 1;
        public const int ORD_COLUMN_ID = 2;
        public const int KIND_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        public const int DFLT_COLUMN_ID = 5;
    }
}

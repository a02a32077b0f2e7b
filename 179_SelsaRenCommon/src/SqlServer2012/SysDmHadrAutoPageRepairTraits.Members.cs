/*
 * Constants for dm_hadr_auto_page_repair: names, type code, four flags and six column positions,
 * from DATABASE_ID at 1 to MODIFICATION_TIME at 6.
 */
namespace SelsaRen.Common.SqlServer2012
{
    // Generated from [sys].[dm_hadr_auto_page_repair]
    public static class SysDmHadrAutoPageRepairTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_auto_page_repair]";
        public const int ID = -629792996;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_auto_page_repair";
        /// <summary>
        /// "V" is the type code SQL Server gives to views, and most classes in this group hold it.
        /// </summary>
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int FILE_ID_COLUMN_ID = 2;
        public const int PAGE_ID_COLUMN_ID = 3;
        public const int ERROR_TYPE_COLUMN_ID = 4;
        public const int PAGE_STATUS_COLUMN_ID = 5;
        public const int MODIFICATION_TIME_COLUMN_ID = 6;
    }
}

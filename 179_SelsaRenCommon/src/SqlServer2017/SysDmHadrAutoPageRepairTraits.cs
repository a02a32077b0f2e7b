/*
 * Compile-time constants that describe the SQL Server 2017 view sys.dm_hadr_auto_page_repair. They
 * give its quoted two-part name, object id, schema, name, sys.objects type code, four
 * classification flags and the ordinal of each of its six columns. Nothing here runs; callers read
 * the constants directly.
 */
namespace SelsaRen.Common.SqlServer2017
{

    #region traits

    public static class SysDmHadrAutoPageRepairTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_auto_page_repair]";
        public const int ID = -629792996;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_auto_page_repair";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #region column IDs

        /// <summary>
        /// Column ordinals start at 1 and have no gaps, so a zero-based position is the ordinal
        /// minus one; for example, PAGE_ID at 3 is position 2.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int FILE_ID_COLUMN_ID = 2;
        public const int PAGE_ID_COLUMN_ID = 3;
        public const int ERROR_TYPE_COLUMN_ID = 4;
        public const int PAGE_STATUS_COLUMN_ID = 5;
        public const int MODIFICATION_TIME_COLUMN_ID = 6;

        #endregion
    }

    #endregion
}

/*
 * Lists the auto page-repair view in the sys schema with its bracketed full name, schema, bare
 * name, "V" type code, four false flags and six column positions, numbered 1 to 6.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmDbMirroringAutoPageRepairTraits
    {
        public const string FULL_NAME = "[sys].[dm_db_mirroring_auto_page_repair]";

        public const int ID = -735915642;

        public const string SCHEMA = "sys";
    
        public const string NAME = @"dm_db_mirroring_auto_page_repair";
    
        public const string TYPE = @"V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Database, file and page ids at 1 to 3 locate the page that a row describes.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;

        public const int FILE_ID_COLUMN_ID = 2;

        public const int PAGE_ID_COLUMN_ID = 3;

        /// <summary>
        /// Error type, page status and modification time follow at 4, 5 and 6.
        /// </summary>
        public const int ERROR_TYPE_COLUMN_ID = 4;

        public const int PAGE_STATUS_COLUMN_ID = 5;

        public const int MODIFICATION_TIME_COLUMN_ID = 6;

    } /* SysDmDbMirroringAutoPageRepairTraits */

} /* SelsaRen.Common.SqlServer2017 */

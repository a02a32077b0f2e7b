/*
 * Gives a compile-time description of [sys].[dm_db_mirroring_auto_page_repair]: schema, name, view
 * type code and ordinals for its six columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmDbMirroringAutoPageRepairTraits
    {
        public const String FULL_NAME = "[sys].[dm_db_mirroring_auto_page_repair]";
        public const int ID = -735915642;
        public const String SCHEMA = "sys";
        public const String NAME = "dm_db_mirroring_auto_page_repair";
        public const String TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// DATABASE_ID, FILE_ID and PAGE_ID come first at 1 to 3, and the error, status and time
        /// columns follow at 4 to 6.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int FILE_ID_COLUMN_ID = 2;
        public const int PAGE_ID_COLUMN_ID = 3;
        public const int ERROR_TYPE_COLUMN_ID = 4;
        public const int PAGE_STATUS_COLUMN_ID = 5;
        public const int MODIFICATION_TIME_COLUMN_ID = 6;
    }
}

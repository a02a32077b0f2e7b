/*
 * Collects constants for [sys].[dm_hadr_auto_page_repair]: name, schema, type code "V", flags and
 * six 1-based column ids.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmHadrAutoPageRepairTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_auto_page_repair]";
        public const int ID = -629792996;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_auto_page_repair";
        public const string TYPE = "V";
        
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #endregion

        #region ColumnColumn Traits
        /// <summary>
        /// Database, file and page ids occupy columns 1 to 3 in that order; a reader using 0-based
        /// ordinals, as DbDataReader does, would ask for 0 to 2.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;

        public const int FILE_ID_COLUMN_ID = 2;

        public const int PAGE_ID_COLUMN_ID = 3;

        public const int ERROR_TYPE_COLUMN_ID = 4;

        public const int PAGE_STATUS_COLUMN_ID = 5;

        public const int MODIFICATION_TIME_COLUMN_ID = 6;
        #endregion
        
    }
}

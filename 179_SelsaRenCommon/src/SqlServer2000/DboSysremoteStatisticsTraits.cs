/*
 * Constants naming [dbo].[SYSREMOTE_STATISTICS], giving its ID, type code and kind flags, and
 * numbering its four columns 1 to 4.
 */
namespace SelsaRen.Common.SqlServer2000
{
    public static class DboSysremoteStatisticsTraits
    {
        public const string FULL_NAME = "[dbo].[SYSREMOTE_STATISTICS]";
        public const int ID = 1826105546;
        public const string SCHEMA = "dbo";
        public const string NAME = "SYSREMOTE_STATISTICS";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        public const int TABLE_CATALOG_COLUMN_ID = 1;
        public const int TABLE_SCHEMA_COLUMN_ID = 2;
        public const int TABLE_NAME_COLUMN_ID = 3;
        /// <summary>
        /// CARDINALITY_COLUMN_ID is 4 here but 22 in DboSysremoteIndexesTraits; ordinals belong to
        /// one object each and cannot be swapped.
        /// </summary>
        public const int CARDINALITY_COLUMN_ID = 4;
    }
}

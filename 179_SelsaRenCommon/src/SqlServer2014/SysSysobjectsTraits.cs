/*
 * Constants describing [sys].[sysobjects], which, unlike the system tables beside it, carries type
 * "V", a negative object ID and all four flags false. Its 25 column IDs run 1 to 25 in order, so
 * CACHE_COLUMN_ID also gives the count of columns listed. Because every member is const, C# copies
 * the values into each calling assembly at compile time, so a change here reaches callers only
 * after they are rebuilt.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysSysobjectsTraits
    {
        public const string FULL_NAME = "[sys].[sysobjects]";
        public const int ID = -105;
        public const string SCHEMA = "sys";
        public const string NAME = "sysobjects";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// NAME_COLUMN_ID is 1 and ID_COLUMN_ID is 2, so code must not assume the ID column comes
        /// first.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int ID_COLUMN_ID = 2;
        public const int XTYPE_COLUMN_ID = 3;
        public const int UID_COLUMN_ID = 4;
        public const int INFO_COLUMN_ID = 5;
        public const int STATUS_COLUMN_ID = 6;
        public const int BASE_SCHEMA_VER_COLUMN_ID = 7;
        public const int REPLINFO_COLUMN_ID = 8;
        public const int PARENT_OBJ_COLUMN_ID = 9;
        public const int CRDATE_COLUMN_ID = 10;
        public const int FTCATID_COLUMN_ID = 11;
        public const int SCHEMA_VER_COLUMN_ID = 12;
        public const int STATS_SCHEMA_VER_COLUMN_ID = 13;
        public const int TYPE_COLUMN_ID = 14;
        public const int USERSTAT_COLUMN_ID = 15;
        public const int SYSSTAT_COLUMN_ID = 16;
        public const int INDEXDEL_COLUMN_ID = 17;
        public const int REFDATE_COLUMN_ID = 18;
        public const int VERSION_COLUMN_ID = 19;
        public const int DELTRIG_COLUMN_ID = 20;
        public const int INSTRIG_COLUMN_ID = 21;
        public const int UPDTRIG_COLUMN_ID = 22;
        public const int SELTRIG_COLUMN_ID = 23;
        public const int CATEGORY_COLUMN_ID = 24;
        public const int CACHE_COLUMN_ID = 25;
    }
}

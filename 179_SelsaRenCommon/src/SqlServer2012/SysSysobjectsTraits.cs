/*
 * Holds compile-time metadata for one catalog object: its bracketed two-part name, ID -105, the
 * "V" type code with every classification flag false, and twenty-five column ordinals. Referencing
 * code gets these const values inlined when it compiles, so edits reach it only after a rebuild.
 */
namespace SelsaRen.Common.SqlServer2012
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
        /// The 1-based run starts with NAME, so ID_COLUMN_ID is 2.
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
        /// <summary>
        /// TYPE_COLUMN_ID is ordinal 14 and is separate from the TYPE string constant above.
        /// </summary>
        public const int TYPE_COLUMN_ID = 14;
        public const int USERSTAT_COLUMN_ID = 15;
        public const int SYSSTAT_COLUMN_ID = 16;
        public const int INDEXDEL_COLUMN_ID = 17;
        public const int REFDATE_COLUMN_ID = 18;
        public const int VERSION_COLUMN_ID = 19;
        /// <summary>
        /// DELTRIG, INSTRIG, UPDTRIG and SELTRIG are consecutive, 20 to 23.
        /// </summary>
        public const int DELTRIG_COLUMN_ID = 20;
        public const int INSTRIG_COLUMN_ID = 21;
        public const int UPDTRIG_COLUMN_ID = 22;
        public const int SELTRIG_COLUMN_ID = 23;
        public const int CATEGORY_COLUMN_ID = 24;
        /// <summary>
        /// CACHE at 25 is the last.
        /// </summary>
        public const int CACHE_COLUMN_ID = 25;
    }
}

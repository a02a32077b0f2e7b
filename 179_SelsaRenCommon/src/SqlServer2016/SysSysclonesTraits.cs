/*
 * Constants identifying the [sys].[sysclones] system table (ID 6, type S, all flags true) and the
 * 1-based ordinals of its nine listed columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysSysclonesTraits
    {
        public const string FULL_NAME="[sys].[sysclones]";
        public const int ID=6;
        public const string SCHEMA="sys";
        public const string NAME="sysclones";
        public const string TYPE="S";
        public const bool IS_SYSTEM_TABLE=true;
        public const bool IS_TABLE=true;
        public const bool IS_FAKE_TABLE=true;
        public const bool IS_TABLE_FUNCTION=true;

        /// <summary>
        /// ID_COLUMN_ID (1) is a column ordinal, while ID above (6) is the table's object ID; using
        /// one in place of the other addresses the wrong thing.
        /// </summary>
        public const int ID_COLUMN_ID=1;
        public const int SUBID_COLUMN_ID=2;
        public const int PARTID_COLUMN_ID=3;
        public const int VERSION_COLUMN_ID=4;
        public const int SEGID_COLUMN_ID=5;
        public const int CLONEID_COLUMN_ID=6;
        public const int ROWSETID_COLUMN_ID=7;
        public const int DBFRAGID_COLUMN_ID=8;
        public const int STATUS_COLUMN_ID=9;
    }
}

/*
 * Constants identifying the [sys].[syscsrowgroups] system table (ID 35, type S, all flags true)
 * and 1-based ordinals for its eleven listed columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysSyscsrowgroupsTraits
    {
        public const string FULL_NAME="[sys].[syscsrowgroups]";
        public const int ID=35;
        public const string SCHEMA="sys";
        public const string NAME="syscsrowgroups";
        public const string TYPE="S";
        public const bool IS_SYSTEM_TABLE=true;
        public const bool IS_TABLE=true;
        public const bool IS_FAKE_TABLE=true;
        public const bool IS_TABLE_FUNCTION=true;

        public const int HOBT_ID_COLUMN_ID=1;
        /// <summary>
        /// SEGMENT_ID is ordinal 2 here but 3 in SysSyscscolsegmentsTraits, so these constants are
        /// not interchangeable across classes.
        /// </summary>
        public const int SEGMENT_ID_COLUMN_ID=2;
        public const int VERSION_COLUMN_ID=3;
        /// <summary>
        /// DS_HOBTID (4) is a separate column from HOBT_ID (1).
        /// </summary>
        public const int DS_HOBTID_COLUMN_ID=4;
        public const int ROW_COUNT_COLUMN_ID=5;
        public const int STATUS_COLUMN_ID=6;
        public const int FLAGS_COLUMN_ID=7;
        public const int COMPRESSED_REASON_COLUMN_ID=8;
        public const int GENERATION_COLUMN_ID=9;
        public const int CREATED_TIME_COLUMN_ID=10;
        public const int CLOSED_TIME_COLUMN_ID=11;
    }
}

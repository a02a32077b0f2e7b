/*
 * Constants identifying the [sys].[sysconvgroup] system table (ID 71, type S, all flags true) and
 * ordinals 1 to 4 for its listed columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysSysconvgroupTraits
    {
        public const string FULL_NAME="[sys].[sysconvgroup]";
        public const int ID=71;
        public const string SCHEMA="sys";
        public const string NAME="sysconvgroup";
        public const string TYPE="S";
        public const bool IS_SYSTEM_TABLE=true;
        public const bool IS_TABLE=true;
        public const bool IS_FAKE_TABLE=true;
        public const bool IS_TABLE_FUNCTION=true;

        /// <summary>
        /// ID_COLUMN_ID (1) is a column ordinal, distinct from the table's object ID of 71 above.
        /// </summary>
        public const int ID_COLUMN_ID=1;
        public const int SERVICE_ID_COLUMN_ID=2;
        public const int STATUS_COLUMN_ID=3;
        public const int REFCOUNT_COLUMN_ID=4;
    }
}

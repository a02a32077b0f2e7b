/*
 * Constants identifying the [sys].[sysconfigures] view (type V, negative ID, all flags false) and
 * 1-based ordinals for its four listed columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysSysconfiguresTraits
    {
        public const string FULL_NAME="[sys].[sysconfigures]";
        public const int ID=-196;
        public const string SCHEMA="sys";
        public const string NAME="sysconfigures";
        public const string TYPE="V";
        public const bool IS_SYSTEM_TABLE=false;
        public const bool IS_TABLE=false;
        public const bool IS_FAKE_TABLE=false;
        public const bool IS_TABLE_FUNCTION=false;

        /// <summary>
        /// VALUE comes first at 1, ahead of CONFIG at 2.
        /// </summary>
        public const int VALUE_COLUMN_ID=1;
        public const int CONFIG_COLUMN_ID=2;
        public const int COMMENT_COLUMN_ID=3;
        public const int STATUS_COLUMN_ID=4;
    }
}

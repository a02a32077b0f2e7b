/*
 * Constants identifying the [sys].[syscursorrefs] view (ID -199, type V, all flags false) and
 * ordinals 1 to 3 for its three listed columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysSyscursorrefsTraits
    {
        public const string FULL_NAME="[sys].[syscursorrefs]";
        public const int ID=-199;
        public const string SCHEMA="sys";
        public const string NAME="syscursorrefs";
        public const string TYPE="V";
        public const bool IS_SYSTEM_TABLE=false;
        public const bool IS_TABLE=false;
        public const bool IS_FAKE_TABLE=false;
        public const bool IS_TABLE_FUNCTION=false;

        /// <summary>
        /// Ordinals follow declaration order, ending at 3 with the last constant.
        /// </summary>
        public const int REFERENCE_NAME_COLUMN_ID=1;
        public const int CURSOR_SCOPE_COLUMN_ID=2;
        public const int CURSOR_HANDL_COLUMN_ID=3;
    }
}

/*
 * Constants for [sys].[sysusermsgs]: object id 45, type code "S", all four flags true, and
 * ordinals 1 to 5 for its columns, from ID to TEXT.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysSysusermsgsTraits
    {
        public const string FULL_NAME    = "[sys].[sysusermsgs]";
        public const int ID              = 45;
        public const string SCHEMA       = "sys";
        public const string NAME         = "sysusermsgs";
        public const string TYPE         = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE        = true;
        public const bool IS_FAKE_TABLE   = true;
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// Positions follow declaration order with no gaps, so TEXT is the fifth and last column.
        /// </summary>
        public const int ID_COLUMN_ID         = 1;
        public const int MSGLANGID_COLUMN_ID  = 2;
        public const int SEVERITY_COLUMN_ID   = 3;
        public const int STATUS_COLUMN_ID     = 4;
        public const int TEXT_COLUMN_ID       = 5;
    }
}

/*
 * Holds constants for the system table [sys].[sysqnames], type S with each kind flag true, and
 * ordinals for its four columns, merged from two partial declarations.
 */
namespace SelsaRen.Common.SqlServer2008
{
    #region System.Object Name Constants
    public static partial class SysSysqnamesTraits
    {
        public const string FULL_NAME = "[sys].[sysqnames]";
        public const int ID = 90;

        public const string SCHEMA = "sys";
        public const string NAME = "sysqnames";

        public const string TYPE = "S";

        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
    }
    #endregion

    #region Object Column Index Constants
    public static partial class SysSysqnamesTraits
    {
        /// <summary>
        /// QID, HASH, NID and NAME take ordinals 1 through 4 in that order.
        /// </summary>
        public const int QID_COLUMN_ID = 1;
        public const int HASH_COLUMN_ID = 2;
        public const int NID_COLUMN_ID = 3;
        public const int NAME_COLUMN_ID = 4;
    }
    #endregion

} // SelsaRen.Common.SqlServer2008

/*
 * Supplies constants for the system table [sys].[sysowners], typed S with all four kind flags
 * true, and 1-based ordinals for its nine columns, combined from two partial declarations of one
 * static class.
 */
namespace SelsaRen.Common.SqlServer2008
{
    #region System.Object Name Constants
    public static partial class SysSysownersTraits
    {
        public const string FULL_NAME = "[sys].[sysowners]";
        public const int ID = 27;

        public const string SCHEMA = "sys";
        public const string NAME = "sysowners";

        public const string TYPE = "S";

        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
    }
    #endregion

    #region Object Column Index Constants
    public static partial class SysSysownersTraits
    {
        /// <summary>
        /// Here ID is the first column, with ordinal 1, which differs from the class-level ID
        /// constant, 27, that identifies the table itself.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
        public const int SID_COLUMN_ID = 4;
        public const int PASSWORD_COLUMN_ID = 5;
        public const int DFLTSCH_COLUMN_ID = 6;
        public const int STATUS_COLUMN_ID = 7;
        public const int CREATED_COLUMN_ID = 8;
        public const int MODIFIED_COLUMN_ID = 9;
    }
    #endregion

} // SelsaRen.Common.SqlServer2008

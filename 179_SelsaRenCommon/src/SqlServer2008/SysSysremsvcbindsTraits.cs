/*
 * Supplies naming, type and flag constants for the system table [sys].[sysremsvcbinds], typed S
 * with every kind flag true, and 1-based ordinals for its five columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    #region System.Object Name Constants
    public static partial class SysSysremsvcbindsTraits
    {
        public const string FULL_NAME = "[sys].[sysremsvcbinds]";
        public const int ID = 67;

        public const string SCHEMA = "sys";
        public const string NAME = "sysremsvcbinds";

        public const string TYPE = "S";

        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
    }
    #endregion

    #region Object Column Index Constants
    public static partial class SysSysremsvcbindsTraits
    {
        /// <summary>
        /// This is the ordinal, 1, of the ID column, and its value has no link to the class-level
        /// ID, 67.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int SCID_COLUMN_ID = 3;
        public const int REMSVC_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
    }
    #endregion

} // SelsaRen.Common.SqlServer2008

/*
 * Holds metadata constants for the system table [sys].[sysphfg], type S with every kind flag true,
 * and contiguous ordinals for its eight columns, in one static class merged from two partial
 * declarations.
 */
namespace SelsaRen.Common.SqlServer2008
{
    #region System.Object Name Constants
    public static partial class SysSysphfgTraits
    {
        public const string FULL_NAME = "[sys].[sysphfg]";
        public const int ID = 23;

        public const string SCHEMA = "sys";
        public const string NAME = "sysphfg";

        public const string TYPE = "S";

        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
    }
    #endregion

    #region Object Column Index Constants
    public static partial class SysSysphfgTraits
    {
        public const int DBFRAGID_COLUMN_ID = 1;
        public const int PHFGID_COLUMN_ID = 2;
        public const int FGID_COLUMN_ID = 3;
        /// <summary>
        /// Ordinal 4 of the TYPE column, separate from the class-level TYPE constant S; likewise,
        /// NAME_COLUMN_ID, 8, is separate from the NAME constant.
        /// </summary>
        public const int TYPE_COLUMN_ID = 4;
        public const int FGGUID_COLUMN_ID = 5;
        public const int LGFGID_COLUMN_ID = 6;
        public const int STATUS_COLUMN_ID = 7;
        public const int NAME_COLUMN_ID = 8;
    }
    #endregion

} // SelsaRen.Common.SqlServer2008

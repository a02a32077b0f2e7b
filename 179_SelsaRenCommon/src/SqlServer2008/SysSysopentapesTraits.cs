/*
 * Holds constants for the view [sys].[sysopentapes]: its naming parts, id, type code V and false
 * kind flags, and the ordinal of its only column.
 */
namespace SelsaRen.Common.SqlServer2008
{
    #region System.Object Name Constants
    public static partial class SysSysopentapesTraits
    {
        public const string FULL_NAME = "[sys].[sysopentapes]";
        public const int ID = -208;

        public const string SCHEMA = "sys";
        public const string NAME = "sysopentapes";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
    }
    #endregion

    #region Object Column Index Constants
    public static partial class SysSysopentapesTraits
    {
        /// <summary>
        /// This is the only column, so its ordinal, 1, is also the column count.
        /// </summary>
        public const int OPENTAPE_COLUMN_ID = 1;
    }
    #endregion

} // SelsaRen.Common.SqlServer2008

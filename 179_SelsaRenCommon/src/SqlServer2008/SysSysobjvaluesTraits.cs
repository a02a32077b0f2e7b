/*
 * Holds naming, type and flag constants for the system table [sys].[sysobjvalues], typed S with
 * every kind flag true, and contiguous 1-based ordinals for its six columns, merged from two
 * partial declarations into one static class.
 */
namespace SelsaRen.Common.SqlServer2008
{
    #region System.Object Name Constants
    public static partial class SysSysobjvaluesTraits
    {
        public const string FULL_NAME = "[sys].[sysobjvalues]";
        public const int ID = 60;

        public const string SCHEMA = "sys";
        public const string NAME = "sysobjvalues";

        public const string TYPE = "S";

        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
    }
    #endregion

    #region Object Column Index Constants
    public static partial class SysSysobjvaluesTraits
    {
        public const int VALCLASS_COLUMN_ID = 1;
        public const int OBJID_COLUMN_ID = 2;
        public const int SUBOBJID_COLUMN_ID = 3;
        public const int VALNUM_COLUMN_ID = 4;
        /// <summary>
        /// VALUE at 5 and IMAGEVAL at 6 are the last two ordinals, and no column goes beyond 6.
        /// </summary>
        public const int VALUE_COLUMN_ID = 5;
        public const int IMAGEVAL_COLUMN_ID = 6;
    }
    #endregion

} // SelsaRen.Common.SqlServer2008

/*
 * Holds name, id, type and flag constants for the view [sys].[sysmembers], typed V with every kind
 * flag false, plus ordinals for its two columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    #region System.Object Name Constants
    public static partial class SysSysmembersTraits
    {
        public const string FULL_NAME = "[sys].[sysmembers]";
        public const int ID = -141;

        public const string SCHEMA = "sys";
        public const string NAME = "sysmembers";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
    }
    #endregion

    #region Object Column Index Constants
    public static partial class SysSysmembersTraits
    {
        /// <summary>
        /// MEMBERUID is column 1 and GROUPUID is column 2, and no further columns are declared.
        /// </summary>
        public const int MEMBERUID_COLUMN_ID = 1;
        public const int GROUPUID_COLUMN_ID = 2;
    }
    #endregion

} // SelsaRen.Common.SqlServer2008

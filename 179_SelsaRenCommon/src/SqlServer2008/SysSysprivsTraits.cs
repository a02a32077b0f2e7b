/*
 * Gathers the naming and classification constants for the system table [sys].[sysprivs], with type
 * S and every kind flag true, and 1-based ordinals for its seven columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    #region System.Object Name Constants
    public static partial class SysSysprivsTraits
    {
        public const string FULL_NAME = "[sys].[sysprivs]";
        public const int ID = 29;

        public const string SCHEMA = "sys";
        public const string NAME = "sysprivs";

        public const string TYPE = "S";

        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
    }
    #endregion

    #region Object Column Index Constants
    public static partial class SysSysprivsTraits
    {
        public const int CLASS_COLUMN_ID = 1;
        public const int ID_COLUMN_ID = 2;
        public const int SUBID_COLUMN_ID = 3;
        public const int GRANTEE_COLUMN_ID = 4;
        public const int GRANTOR_COLUMN_ID = 5;
        /// <summary>
        /// TYPE_COLUMN_ID, 6, is the ordinal of a column and not the class-level TYPE code, and
        /// STATE follows at 7 as the last column.
        /// </summary>
        public const int TYPE_COLUMN_ID = 6;
        public const int STATE_COLUMN_ID = 7;
    }
    #endregion

} // SelsaRen.Common.SqlServer2008

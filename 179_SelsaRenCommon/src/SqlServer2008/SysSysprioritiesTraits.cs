/*
 * Defines constants for the system table [sys].[syspriorities]: bracketed full name, id, schema,
 * name, type S and four true kind flags, followed by 1-based ordinals for its six columns, all in
 * one static class built from two partial declarations.
 */
namespace SelsaRen.Common.SqlServer2008
{
    #region System.Object Name Constants
    public static partial class SysSysprioritiesTraits
    {
        public const string FULL_NAME = "[sys].[syspriorities]";
        public const int ID = 17;

        public const string SCHEMA = "sys";
        public const string NAME = "syspriorities";

        public const string TYPE = "S";

        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
    }
    #endregion

    #region Object Column Index Constants
    public static partial class SysSysprioritiesTraits
    {
        public const int PRIORITY_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int SERVICE_CONTRACT_ID_COLUMN_ID = 3;
        public const int LOCAL_SERVICE_ID_COLUMN_ID = 4;
        public const int REMOTE_SERVICE_NAME_COLUMN_ID = 5;
        /// <summary>
        /// PRIORITY, ordinal 6, is a different column from PRIORITY_ID at ordinal 1, and it is the
        /// last column.
        /// </summary>
        public const int PRIORITY_COLUMN_ID = 6;
    }
    #endregion

} // SelsaRen.Common.SqlServer2008

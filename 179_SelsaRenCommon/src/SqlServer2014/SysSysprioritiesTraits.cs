/*
 * Constants for [sys].[syspriorities], a system table with ID 17, type "S" and all flags true,
 * with IDs for six columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysSysprioritiesTraits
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

        public const int PRIORITY_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int SERVICE_CONTRACT_ID_COLUMN_ID = 3;
        public const int LOCAL_SERVICE_ID_COLUMN_ID = 4;
        public const int REMOTE_SERVICE_NAME_COLUMN_ID = 5;
        /// <summary>
        /// PRIORITY_COLUMN_ID (6) and PRIORITY_ID_COLUMN_ID (1) name different columns; mixing them
        /// up reads the wrong one.
        /// </summary>
        public const int PRIORITY_COLUMN_ID = 6;
    }
}

/*
 * Describes the view [sys].[dm_os_hosts] through constants: bracketed full name, schema and name,
 * type code "V", and nine column positions running from 1 to 9 without gaps.
 */
namespace SelsaRen.Common.SqlServer2008
{
    public static class SysDmOsHostsTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_hosts]";
        public const int ID = -1061705188;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_hosts";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int HOST_ADDRESS_COLUMN_ID = 1;
        /// <summary>
        /// TYPE_COLUMN_ID and NAME_COLUMN_ID are column positions 2 and 3, unrelated to the TYPE
        /// and NAME constants that describe the view itself.
        /// </summary>
        public const int TYPE_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int ENQUEUED_TASKS_COUNT_COLUMN_ID = 4;
        public const int ACTIVE_TASKS_COUNT_COLUMN_ID = 5;
        public const int COMPLETED_IOS_COUNT_COLUMN_ID = 6;
        public const int COMPLETED_IOS_IN_BYTES_COLUMN_ID = 7;
        public const int ACTIVE_IOS_COUNT_COLUMN_ID = 8;
        public const int DEFAULT_MEMORY_CLERK_ADDRESS_COLUMN_ID = 9;
    }
}

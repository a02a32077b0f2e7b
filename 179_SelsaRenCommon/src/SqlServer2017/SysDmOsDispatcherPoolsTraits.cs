/*
 * Constants for an eight-column system view: its quoted and bare names, a fixed id, ordinals 1 to
 * 8, the V type code and four false flags.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmOsDispatcherPoolsTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_dispatcher_pools]";
        public const int ID = -999657598;

        public const int DISPATCHER_POOL_ADDRESS_COLUMN_ID = 1;
        /// <summary>
        /// TYPE_COLUMN_ID and NAME_COLUMN_ID are the column ordinals 2 and 3. They are not the TYPE
        /// and NAME constants below, which hold the object type code and the bare view name.
        /// </summary>
        public const int TYPE_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int DISPATCHER_COUNT_COLUMN_ID = 4;
        public const int DISPATCHER_IDEAL_COUNT_COLUMN_ID = 5;
        public const int DISPATCHER_TIMEOUT_MS_COLUMN_ID = 6;
        public const int DISPATCHER_WAITING_COUNT_COLUMN_ID = 7;
        public const int QUEUE_LENGTH_COLUMN_ID = 8;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_dispatcher_pools";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
    }
}

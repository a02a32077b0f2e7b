/*
 * Constants for the view [sys].[dm_os_dispatchers], giving its bracketed full name, schema and
 * name, the type code "V", and seven column positions numbered 1 through 7.
 */
namespace SelsaRen.Common.SqlServer2008
{
    public static class SysDmOsDispatchersTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_dispatchers]";
        /// <summary>
        /// A fixed negative number kept exactly as written; nothing in this class computes or
        /// checks it.
        /// </summary>
        public const int ID = -727844710;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_dispatchers";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int DISPATCHER_POOL_ADDRESS_COLUMN_ID = 1;
        public const int TASK_ADDRESS_COLUMN_ID = 2;
        public const int STATE_COLUMN_ID = 3;
        public const int WAIT_DURATION_COLUMN_ID = 4;
        public const int CURRENT_ITEM_DURATION_COLUMN_ID = 5;
        public const int ITEMS_PROCESSED_COLUMN_ID = 6;
        public const int FADE_END_TIME_COLUMN_ID = 7;
    }
}

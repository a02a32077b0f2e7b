/*
 * Compile-time description of [sys].[dm_os_worker_local_storage]: bracketed full name and its
 * parts, an ID, the type code "V", four false flags, and sixteen column ordinals. Each value is
 * const, so callers copy it in when they compile and must be rebuilt after any change here.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmOsWorkerLocalStorageTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_worker_local_storage]";
        public const int ID = -362649280;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_worker_local_storage";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// WORKER_ADDRESS is column 1 here, 11 in tasks and 23 in threads. Each ordinal only holds
        /// for this class's object.
        /// </summary>
        public const int WORKER_ADDRESS_COLUMN_ID = 1;
        /// <summary>
        /// The remaining ordinals run from 2 to 16 without gaps. The odd identifiers such as EC_,
        /// MSQLXACT_ and QE_CC_ must be used exactly as spelled here.
        /// </summary>
        public const int COMP_EXEC_CTXT_ADDRESS_COLUMN_ID = 2;
        public const int EC_ADDRESS_COLUMN_ID = 3;
        public const int BROKER_ADDRESS_COLUMN_ID = 4;
        public const int TASK_PROXY_ADDRESS_COLUMN_ID = 5;
        public const int MSQLXACT_ADDRESS_COLUMN_ID = 6;
        public const int SQL_PROF_ADDRESS_COLUMN_ID = 7;
        public const int STACK_CHECKER_ADDRESS_COLUMN_ID = 8;
        public const int HOST_TASK_ADDRESS_COLUMN_ID = 9;
        public const int SNI_ERROR_ADDRESS_COLUMN_ID = 10;
        public const int QUERYSCAN_ADDRESS_COLUMN_ID = 11;
        public const int DIAG_ADDRESS_COLUMN_ID = 12;
        public const int QUERY_DRIVER_ADDRESS_COLUMN_ID = 13;
        public const int FEDERATEDXACT_ADDRESS_COLUMN_ID = 14;
        public const int FILESTREAM_ADDRESS_COLUMN_ID = 15;
        /// <summary>
        /// QE_CC_ADDRESS is the last ordinal at 16. A column added after it would take 17.
        /// </summary>
        public const int QE_CC_ADDRESS_COLUMN_ID = 16;
    }
}

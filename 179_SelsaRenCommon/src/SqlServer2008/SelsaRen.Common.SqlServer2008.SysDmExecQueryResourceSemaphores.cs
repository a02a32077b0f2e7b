/*
 * Supplies identity constants and twelve column ordinals for
 * [sys].[dm_exec_query_resource_semaphores]. Memory figures come first, then counts, then the pool
 * id, all as fixed positions numbered from 1.
 */
namespace SelsaRen.Common.SqlServer2008
{

    /// <summary>
    /// SqlSystemViewTraits
    /// </summary>
    public static class SysDmExecQueryResourceSemaphoresTraits
    {
        #region Constants
        

        /// <summary>
        /// Equal to "[" + SCHEMA + "].[" + NAME + "]".
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_exec_query_resource_semaphores]";

        public const int ID = -189437573;

        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_query_resource_semaphores";
        public const string TYPE = "V";
          
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;



        #region Columns



        /// <summary>
        /// Twelve contiguous ordinals. The semaphore id is at 1, and the six kilobyte figures take
        /// 2–7: target, max target, total, available, granted and used.
        /// </summary>
        public const int RESOURCE_SEMAPHORE_ID_COLUMN_ID = 1;
        
        public const int TARGET_MEMORY_KB_COLUMN_ID = 2;
        
        public const int MAX_TARGET_MEMORY_KB_COLUMN_ID = 3;
        
        public const int TOTAL_MEMORY_KB_COLUMN_ID = 4;
        
        public const int AVAILABLE_MEMORY_KB_COLUMN_ID = 5;
        
        public const int GRANTED_MEMORY_KB_COLUMN_ID = 6;
        
        public const int USED_MEMORY_KB_COLUMN_ID = 7;
        
        /// <summary>
        /// Four counts follow at 8–11 (grantee, waiter, timeout error and forced grant), and
        /// POOL_ID ends the list at 12.
        /// </summary>
        public const int GRANTEE_COUNT_COLUMN_ID = 8;
        
        public const int WAITER_COUNT_COLUMN_ID = 9;
        
        public const int TIMEOUT_ERROR_COUNT_COLUMN_ID = 10;
        
        public const int FORCED_GRANT_COUNT_COLUMN_ID = 11;
        
        public const int POOL_ID_COLUMN_ID = 12;
        #endregion



        #endregion



    }

}

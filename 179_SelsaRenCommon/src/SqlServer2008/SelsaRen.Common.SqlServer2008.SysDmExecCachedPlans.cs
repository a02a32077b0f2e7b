/*
 * Names [sys].[dm_exec_cached_plans] and numbers its nine columns from 1, alongside the usual
 * schema, name, ID, type code and kind flags. The class keeps no state, and the constants are the
 * whole of its contract with callers.
 */
namespace SelsaRen.Common.SqlServer2008
{

    /// <summary>
    /// SqlSystemViewTraits
    /// </summary>
    public static class SysDmExecCachedPlansTraits
    {
        #region Constants
        

        /// <summary>
        /// Must equal "[" + SCHEMA + "].[" + NAME + "]"; nothing in the class checks this.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_exec_cached_plans]";

        public const int ID = -655991572;

        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_cached_plans";
        public const string TYPE = "V";
          
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;



        #region Columns



        /// <summary>
        /// Nine contiguous ordinals. PLAN_HANDLE is 8 here but 5 in SysDmExecQueryStatsTraits and 6
        /// in SysDmExecProcedureStatsTraits, so each class's constants apply only to its own
        /// object.
        /// </summary>
        public const int BUCKETID_COLUMN_ID = 1;
        
        public const int REFCOUNTS_COLUMN_ID = 2;
        
        public const int USECOUNTS_COLUMN_ID = 3;
        
        public const int SIZE_IN_BYTES_COLUMN_ID = 4;
        
        public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 5;
        
        public const int CACHEOBJTYPE_COLUMN_ID = 6;
        
        public const int OBJTYPE_COLUMN_ID = 7;
        
        public const int PLAN_HANDLE_COLUMN_ID = 8;
        
        public const int POOL_ID_COLUMN_ID = 9;
        #endregion



        #endregion



    }

}

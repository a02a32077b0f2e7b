/*
 * Gives the name, identity and column ordinals of [sys].[dm_db_task_space_usage]. Its counters
 * match those of SysDmDbSessionSpaceUsageTraits but sit at different positions, so the constants
 * of one class must not be used with the other.
 */
namespace SelsaRen.Common.SqlServer2008
{

    /// <summary>
    /// SqlSystemViewTraits
    /// </summary>
    public static class SysDmDbTaskSpaceUsageTraits
    {
        #region Constants
        

        public const string FULL_NAME = "[sys].[dm_db_task_space_usage]";

        public const int ID = -1030289985;

        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_task_space_usage";
        public const string TYPE = "V";
          
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;



        #region Columns



        /// <summary>
        /// With REQUEST_ID at 2 and EXEC_CONTEXT_ID at 3 inserted, DATABASE_ID moves from 2 to 4.
        /// Each page counter shifts by two: user alloc goes from 3 to 5, and internal dealloc from
        /// 6 to 8.
        /// </summary>
        public const int SESSION_ID_COLUMN_ID = 1;
        
        public const int REQUEST_ID_COLUMN_ID = 2;
        
        public const int EXEC_CONTEXT_ID_COLUMN_ID = 3;
        
        public const int DATABASE_ID_COLUMN_ID = 4;
        
        public const int USER_OBJECTS_ALLOC_PAGE_COUNT_COLUMN_ID = 5;
        
        public const int USER_OBJECTS_DEALLOC_PAGE_COUNT_COLUMN_ID = 6;
        
        public const int INTERNAL_OBJECTS_ALLOC_PAGE_COUNT_COLUMN_ID = 7;
        
        public const int INTERNAL_OBJECTS_DEALLOC_PAGE_COUNT_COLUMN_ID = 8;
        #endregion



        #endregion



    }

}

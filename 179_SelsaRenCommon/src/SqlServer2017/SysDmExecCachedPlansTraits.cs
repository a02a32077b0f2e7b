/*
 * Constants that identify the SQL Server 2017 view sys.dm_exec_cached_plans and number its ten
 * columns 1 to 10 in order.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmExecCachedPlansTraits
    {

        public const string FULL_NAME = "[sys].[dm_exec_cached_plans]";
        public const int ID = -655991572;
        public const string SCHEMA  =  "sys";
        public const string NAME  =  "dm_exec_cached_plans";
        public const string TYPE  =  "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// IDs run 1 to 10 without gaps; USECOUNTS, MEMORY_OBJECT_ADDRESS and CACHEOBJTYPE have
        /// different numbers here than in the dependent-objects class.
        /// </summary>
        public const int BUCKETID_COLUMN_ID = 1;
        public const int REFCOUNTS_COLUMN_ID = 2;
        public const int USECOUNTS_COLUMN_ID = 3;
        public const int SIZE_IN_BYTES_COLUMN_ID = 4;
        public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 5;
        public const int CACHEOBJTYPE_COLUMN_ID = 6;
        public const int OBJTYPE_COLUMN_ID = 7;
        /// <summary>
        /// PLAN_HANDLE is 8 and PARENT_PLAN_HANDLE is 10, with POOL_ID between them at 9.
        /// </summary>
        public const int PLAN_HANDLE_COLUMN_ID = 8;
        public const int POOL_ID_COLUMN_ID = 9;
        public const int PARENT_PLAN_HANDLE_COLUMN_ID = 10;
    }
}

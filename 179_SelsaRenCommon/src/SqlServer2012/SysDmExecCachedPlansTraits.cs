/*
 * Holds, as constants, the metadata for the view [sys].[dm_exec_cached_plans]: names, object id,
 * type code, kind flags and the 1-based positions of ten columns.
 */
using Model = SelsaRen.Common.SqlServer2012;
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmExecCachedPlansTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_cached_plans]";
        public const int ID = -655991572;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_cached_plans";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int BUCKETID_COLUMN_ID = 1;
        public const int REFCOUNTS_COLUMN_ID = 2;
        /// <summary>
        /// USECOUNTS is 3 here but 1 in SysDmExecCachedPlanDependentObjectsTraits, so code reading
        /// both results must use each class's own constant.
        /// </summary>
        public const int USECOUNTS_COLUMN_ID = 3;
        public const int SIZE_IN_BYTES_COLUMN_ID = 4;
        public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 5;
        public const int CACHEOBJTYPE_COLUMN_ID = 6;
        public const int OBJTYPE_COLUMN_ID = 7;
        /// <summary>
        /// The two handle columns are PLAN_HANDLE at 8 and PARENT_PLAN_HANDLE at 10, with POOL_ID
        /// between them.
        /// </summary>
        public const int PLAN_HANDLE_COLUMN_ID = 8;
        public const int POOL_ID_COLUMN_ID = 9;
        public const int PARENT_PLAN_HANDLE_COLUMN_ID = 10;
    } // end of public class SysDmExecCachedPlansTraits 
} //end of SelsaRen.Common.SqlServer2012

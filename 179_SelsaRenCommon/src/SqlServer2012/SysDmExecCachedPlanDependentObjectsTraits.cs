/*
 * Holds, as constants, the metadata for [sys].[dm_exec_cached_plan_dependent_objects], of type IF,
 * the inline table-valued function code, with names, object id, kind flags and three 1-based
 * column positions.
 */
using Model = SelsaRen.Common.SqlServer2012;
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmExecCachedPlanDependentObjectsTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_cached_plan_dependent_objects]";
        public const int ID = -1050437832;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_cached_plan_dependent_objects";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// These three columns appear in SysDmExecCachedPlansTraits too, at 3, 5 and 6 there rather
        /// than 1, 2 and 3.
        /// </summary>
        public const int USECOUNTS_COLUMN_ID = 1;
        public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 2;
        public const int CACHEOBJTYPE_COLUMN_ID = 3;
    } // end of public class SysDmExecCachedPlanDependentObjectsTraits 
} //end of SelsaRen.Common.SqlServer2012

/*
 * Constants naming sys.dm_exec_cached_plan_dependent_objects, whose TYPE IF is the sys.objects
 * code for an inline table-valued function, and giving its three columns IDs 1 to 3.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmExecCachedPlanDependentObjectsTraits
    {

        public const string FULL_NAME = "[sys].[dm_exec_cached_plan_dependent_objects]";
        public const int ID = -1050437832;
        public const string SCHEMA  =  "sys";
        public const string NAME  =  "dm_exec_cached_plan_dependent_objects";
        public const string TYPE  =  "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// The cached plans class numbers these same three names 3, 5 and 6, so a column name does
        /// not carry one ID across classes.
        /// </summary>
        public const int USECOUNTS_COLUMN_ID = 1;
        public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 2;
        public const int CACHEOBJTYPE_COLUMN_ID = 3;
    }
}

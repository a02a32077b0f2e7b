/*
 * Identity and column-ordinal constants for [sys].[dm_exec_cached_plan_dependent_objects], an
 * object whose type code is "IF" rather than the "V" most siblings use.
 */
namespace SelsaRen.Common.SqlServer2008
{

    /// <summary>
    /// SqlSystemViewTraits
    /// </summary>
    public static class SysDmExecCachedPlanDependentObjectsTraits
    {
        #region Constants
        

        public const string FULL_NAME = "[sys].[dm_exec_cached_plan_dependent_objects]";

        public const int ID = -1050437832;

        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_cached_plan_dependent_objects";
        public const string TYPE = "IF";
          
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;



        #region Columns



        /// <summary>
        /// Positions here differ from SysDmExecCachedPlansTraits: USECOUNTS is 1 here and 3 there,
        /// and CACHEOBJTYPE is 3 here and 6 there.
        /// </summary>
        public const int USECOUNTS_COLUMN_ID = 1;
        
        public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 2;
        
        public const int CACHEOBJTYPE_COLUMN_ID = 3;
        #endregion



        #endregion



    }

}

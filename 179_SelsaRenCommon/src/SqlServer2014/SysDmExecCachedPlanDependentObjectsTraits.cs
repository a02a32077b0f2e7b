/*
 * Holds constants that name [sys].[dm_exec_cached_plan_dependent_objects] and number its three
 * columns. Unlike the view classes beside it, TYPE is "IF" here.
 */
namespace SelsaRen.Common.SqlServer2014
{
    using System;

    /// <summary>
    /// Defines an object with traits from the current version
    /// </summary>
    public static class SysDmExecCachedPlanDependentObjectsTraits
    {
        /// <summary>
        /// Kept by hand equal to "[" + SCHEMA + "].[" + NAME + "]".
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_exec_cached_plan_dependent_objects]";
        public const Int32 ID = -1050437832;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_cached_plan_dependent_objects";
        /// <summary>
        /// "IF" is the sys.objects type code for an inline table-valued function.
        /// </summary>
        public const string TYPE = "IF";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ids run from 1 to 3.
        /// </summary>
        public const Int32 USECOUNTS_COLUMN_ID = 1;
        public const Int32 MEMORY_OBJECT_ADDRESS_COLUMN_ID = 2;
        public const Int32 CACHEOBJTYPE_COLUMN_ID = 3;
    }
}

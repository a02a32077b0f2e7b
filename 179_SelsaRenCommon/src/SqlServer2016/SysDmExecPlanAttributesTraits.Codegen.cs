#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
    public static partial class SysDmExecPlanAttributesTraits
    {
        /// <summary>
        /// Fixed metadata for sys.dm_exec_plan_attributes, an inline table-valued function with
        /// TYPE "IF".
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_exec_plan_attributes]";
        public const int ID = -69842288;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_plan_attributes";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// The ordinals run from 1 to 3. VALUE is at 2 here but at 3 in the optimizer info view.
        /// </summary>
        public const int ATTRIBUTE_COLUMN_ID = 1;
        public const int VALUE_COLUMN_ID = 2;
        public const int IS_CACHE_KEY_COLUMN_ID = 3;
    }
}
#pragma warning restore 1591

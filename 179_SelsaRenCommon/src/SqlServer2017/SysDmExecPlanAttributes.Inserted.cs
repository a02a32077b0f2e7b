/*
 * Defines constants that name sys.dm_exec_plan_attributes and number its attribute, value and
 * cache-key columns from 1 to 3.
 */
using System.Dynamic;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmExecPlanAttributesTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_plan_attributes]";
        public const int ID = -69842288;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_plan_attributes";
        /// <summary>
        /// IF marks an inline table-valued function, so a query passes arguments to it rather than
        /// reading it as a plain view.
        /// </summary>
        public const string TYPE = "IF";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int ATTRIBUTE_COLUMN_ID = 1;

        public const int VALUE_COLUMN_ID = 2;

        public const int IS_CACHE_KEY_COLUMN_ID = 3;

    }
}

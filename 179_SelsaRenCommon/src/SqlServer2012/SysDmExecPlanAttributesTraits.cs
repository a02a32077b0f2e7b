/*
 * Holds, as constants, the metadata for [sys].[dm_exec_plan_attributes], of type IF, the inline
 * table-valued function code, with names, object id, kind flags and three 1-based column
 * positions.
 */
using Model = SelsaRen.Common.SqlServer2012;
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmExecPlanAttributesTraits
    {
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
        /// ATTRIBUTE, VALUE and IS_CACHE_KEY take positions 1, 2 and 3; VALUE is 3 in
        /// SysDmExecQueryOptimizerInfoTraits, so the two constants are not interchangeable.
        /// </summary>
        public const int ATTRIBUTE_COLUMN_ID = 1;
        public const int VALUE_COLUMN_ID = 2;
        public const int IS_CACHE_KEY_COLUMN_ID = 3;
    } // end of public class SysDmExecPlanAttributesTraits 
} //end of SelsaRen.Common.SqlServer2012

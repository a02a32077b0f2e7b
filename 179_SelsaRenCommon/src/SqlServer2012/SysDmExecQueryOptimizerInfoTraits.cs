/*
 * Holds, as constants, the metadata for the view [sys].[dm_exec_query_optimizer_info]: names,
 * object id, type code, kind flags and three 1-based column positions.
 */
using Model = SelsaRen.Common.SqlServer2012;
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmExecQueryOptimizerInfoTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_query_optimizer_info]";
        public const int ID = -917213099;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_query_optimizer_info";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// COUNTER, OCCURRENCE and VALUE sit at 1, 2 and 3; VALUE is 2 in
        /// SysDmExecPlanAttributesTraits, so code reading both must use each class's constant.
        /// </summary>
        public const int COUNTER_COLUMN_ID = 1;
        public const int OCCURRENCE_COLUMN_ID = 2;
        public const int VALUE_COLUMN_ID = 3;
    } // end of public class SysDmExecQueryOptimizerInfoTraits 
} //end of SelsaRen.Common.SqlServer2012

/*
 * Constant descriptor for [sys].[dm_exec_query_optimizer_info], giving the usual identity fields
 * and three column ordinals.
 */
namespace SelsaRen.Common.SqlServer2008
{

    /// <summary>
    /// SqlSystemViewTraits
    /// </summary>
    public static class SysDmExecQueryOptimizerInfoTraits
    {
        #region Constants
        

        public const string FULL_NAME = "[sys].[dm_exec_query_optimizer_info]";

        public const int ID = -917213099;

        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_query_optimizer_info";
        public const string TYPE = "V";
          
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;



        #region Columns



        /// <summary>
        /// COUNTER, OCCURRENCE and VALUE take 1, 2 and 3; VALUE's position differs from the
        /// same-named constant in SysDmExecPlanAttributesTraits.
        /// </summary>
        public const int COUNTER_COLUMN_ID = 1;
        
        public const int OCCURRENCE_COLUMN_ID = 2;
        
        public const int VALUE_COLUMN_ID = 3;
        #endregion



        #endregion



    }

}

/*
 * Names [sys].[dm_exec_query_plan], whose type code is "IF", and numbers its five columns from 1
 * in declaration order.
 */
namespace SelsaRen.Common.SqlServer2008
{

    /// <summary>
    /// SqlSystemViewTraits
    /// </summary>
    public static class SysDmExecQueryPlanTraits
    {
        #region Constants
        

        /// <summary>
        /// Bracket-quoted two-part name, consistent with SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_exec_query_plan]";

        public const int ID = -430121581;

        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_query_plan";
        public const string TYPE = "IF";
          
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;



        #region Columns



        /// <summary>
        /// Five ordinals. QUERY_PLAN is last at 5, after the database, object, number and encrypted
        /// columns at 1–4.
        /// </summary>
        public const int DBID_COLUMN_ID = 1;
        
        public const int OBJECTID_COLUMN_ID = 2;
        
        public const int NUMBER_COLUMN_ID = 3;
        
        public const int ENCRYPTED_COLUMN_ID = 4;
        
        public const int QUERY_PLAN_COLUMN_ID = 5;
        #endregion



        #endregion



    }

}

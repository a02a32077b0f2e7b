/*
 * Names [sys].[dm_exec_plan_attributes] (type code "IF") and fixes the ordinals of its three
 * columns, with the usual identity constants.
 */
namespace SelsaRen.Common.SqlServer2008
{

    /// <summary>
    /// SqlSystemViewTraits
    /// </summary>
    public static class SysDmExecPlanAttributesTraits
    {
        #region Constants
        

        public const string FULL_NAME = "[sys].[dm_exec_plan_attributes]";

        public const int ID = -69842288;

        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_plan_attributes";
        public const string TYPE = "IF";
          
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;



        #region Columns



        /// <summary>
        /// VALUE is 2 here but 3 in SysDmExecQueryOptimizerInfoTraits, so the column constants are
        /// specific to each class.
        /// </summary>
        public const int ATTRIBUTE_COLUMN_ID = 1;
        
        public const int VALUE_COLUMN_ID = 2;
        
        public const int IS_CACHE_KEY_COLUMN_ID = 3;
        #endregion



        #endregion



    }

}

using SelsaRen.Common.CommonLib;

namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Exposes the full name, name parts, view type code, four false flags and four column ordinals
    /// of sys.function_order_columns as constants.
    /// </summary>
    public static class SysFunctionOrderColumnsTraits
    {
        public const string FULL_NAME = "[sys].[function_order_columns]";
        public const int ID = -496;
        public const string SCHEMA = "sys";
        public const string NAME = "function_order_columns";
        public const string TYPE = "V";
        
    
        public const bool IS_SYSTEM_TABLE = false;
    
        public const bool IS_TABLE = false;
    
        public const bool IS_FAKE_TABLE = false;
            
        public const bool IS_TABLE_FUNCTION = false;
    
        public const int OBJECT_ID_COLUMN_ID = 1;
  
        /// <summary>
        /// Doubled suffix from the naming rule: column name plus _COLUMN_ID. The column appears
        /// second, before COLUMN_ID at 3.
        /// </summary>
        public const int ORDER_COLUMN_ID_COLUMN_ID = 2;
  
        public const int COLUMN_ID_COLUMN_ID = 3;
  
        public const int IS_DESCENDING_COLUMN_ID = 4;
  
   
		
    }
}

/*
 * Exposes the full name, name parts, type code IF, four false flags and four result-column
 * ordinals of sys.fn_validate_plan_guide as constants.
 */
using SelsaRen.Common.CommonLib;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysFnValidatePlanGuideTraits
    {
        public const string FULL_NAME = "[sys].[fn_validate_plan_guide]";
        public const int ID = -494740250;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_validate_plan_guide";
        public const string TYPE = "IF";
        
    
        public const bool IS_SYSTEM_TABLE = false;
    
        public const bool IS_TABLE = false;
    
        public const bool IS_FAKE_TABLE = false;
            
        public const bool IS_TABLE_FUNCTION = false;
    
        public const int MSGNUM_COLUMN_ID = 1;
  
        /// <summary>
        /// These names also appear in the trace traits class with other values: 2 and 3 here
        /// against 20 and 30 there.
        /// </summary>
        public const int SEVERITY_COLUMN_ID = 2;
  
        public const int STATE_COLUMN_ID = 3;
  
        public const int MESSAGE_COLUMN_ID = 4;
  
   
		
    }
}

/*
 * Exposes the full name, name parts, TF type code, flags and four column ordinals of
 * sys.fn_virtualservernodes as constants.
 */
using SelsaRen.Common.CommonLib;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysFnVirtualservernodesTraits
    {
        public const string FULL_NAME = "[sys].[fn_virtualservernodes]";
        public const int ID = -947370682;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_virtualservernodes";
        public const string TYPE = "TF";
        
    
        public const bool IS_SYSTEM_TABLE = false;
    
        public const bool IS_TABLE = false;
    
        public const bool IS_FAKE_TABLE = false;
            
        public const bool IS_TABLE_FUNCTION = false;
    
        public const int NODENAME_COLUMN_ID = 1;
  
        public const int STATUS_COLUMN_ID = 2;
  
        public const int STATUS_DESCRIPTION_COLUMN_ID = 3;
  
        /// <summary>
        /// Last of four columns. Column IDs here follow declaration order, 1 through 4.
        /// </summary>
        public const int IS_CURRENT_OWNER_COLUMN_ID = 4;
  
   
		
    }
}

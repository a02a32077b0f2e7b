/*
 * Exposes the full name, name parts, type code, flags and two column ordinals of
 * sys.fn_translate_permissions as constants.
 */
using SelsaRen.Common.CommonLib;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysFnTranslatePermissionsTraits
    {
        public const string FULL_NAME = "[sys].[fn_translate_permissions]";
        public const int ID = -795025293;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_translate_permissions";
        public const string TYPE = "IF";
        
    
        public const bool IS_SYSTEM_TABLE = false;
    
        public const bool IS_TABLE = false;
    
        public const bool IS_FAKE_TABLE = false;
            
        public const bool IS_TABLE_FUNCTION = false;
    
        public const int PERMISSION_NAME_COLUMN_ID = 1;
  
        /// <summary>
        /// An ordinal, unrelated to the TYPE string above. With two columns, the IDs end at 2.
        /// </summary>
        public const int TYPE_COLUMN_ID = 2;
  
   
		
    }
}

/*
 * Exposes the full name, schema, name, IF type code, four false flags and six column ordinals of
 * sys.fn_xe_file_target_read_file as constants.
 */
using SelsaRen.Common.CommonLib;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysFnXeFileTargetReadFileTraits
    {
        public const string FULL_NAME = "[sys].[fn_xe_file_target_read_file]";
        public const int ID = -944605812;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_xe_file_target_read_file";
        /// <summary>
        /// IF marks an inline table-valued function in SQL Server's object type codes.
        /// </summary>
        public const string TYPE = "IF";
        
    
        public const bool IS_SYSTEM_TABLE = false;
    
        public const bool IS_TABLE = false;
    
        public const bool IS_FAKE_TABLE = false;
            
        public const bool IS_TABLE_FUNCTION = false;
    
        public const int MODULE_GUID_COLUMN_ID = 1;
  
        public const int PACKAGE_GUID_COLUMN_ID = 2;
  
        public const int OBJECT_NAME_COLUMN_ID = 3;
  
        public const int EVENT_DATA_COLUMN_ID = 4;
  
        public const int FILE_NAME_COLUMN_ID = 5;
  
        /// <summary>
        /// Sixth and last column; the ordinals run 1 to 6 with no gaps.
        /// </summary>
        public const int FILE_OFFSET_COLUMN_ID = 6;
  
   
		
    }
}

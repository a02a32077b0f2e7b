/*
 * Exposes the full name, name parts, view type code V, flags and six column ordinals of
 * sys.foreign_key_columns as constants.
 */
using SelsaRen.Common.CommonLib;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysForeignKeyColumnsTraits
    {
        public const string FULL_NAME = "[sys].[foreign_key_columns]";
        public const int ID = -410;
        public const string SCHEMA = "sys";
        public const string NAME = "foreign_key_columns";
        public const string TYPE = "V";
        
    
        public const bool IS_SYSTEM_TABLE = false;
    
        public const bool IS_TABLE = false;
    
        public const bool IS_FAKE_TABLE = false;
            
        public const bool IS_TABLE_FUNCTION = false;
    
        public const int CONSTRAINT_OBJECT_ID_COLUMN_ID = 1;
  
        /// <summary>
        /// Each constant is a column name followed by _COLUMN_ID, so a column whose own name ends
        /// in column_id gets the suffix twice.
        /// </summary>
        public const int CONSTRAINT_COLUMN_ID_COLUMN_ID = 2;
  
        public const int PARENT_OBJECT_ID_COLUMN_ID = 3;
  
        public const int PARENT_COLUMN_ID_COLUMN_ID = 4;
  
        public const int REFERENCED_OBJECT_ID_COLUMN_ID = 5;
  
        /// <summary>
        /// Last ordinal, 6. REFERENCED_OBJECT_ID has ordinal 5 here, but 13 in the foreign keys
        /// class.
        /// </summary>
        public const int REFERENCED_COLUMN_ID_COLUMN_ID = 6;
  
   
		
    }
}

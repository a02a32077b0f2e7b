/*
 * Exposes the full name, name parts, view type code V, four false flags and five column ordinals
 * of sys.fulltext_index_columns as constants.
 */
using SelsaRen.Common.CommonLib;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysFulltextIndexColumnsTraits
    {
        public const string FULL_NAME = "[sys].[fulltext_index_columns]";
        public const int ID = -405;
        public const string SCHEMA = "sys";
        public const string NAME = "fulltext_index_columns";
        public const string TYPE = "V";
        
    
        public const bool IS_SYSTEM_TABLE = false;
    
        public const bool IS_TABLE = false;
    
        public const bool IS_FAKE_TABLE = false;
            
        public const bool IS_TABLE_FUNCTION = false;
    
        public const int OBJECT_ID_COLUMN_ID = 1;
  
        public const int COLUMN_ID_COLUMN_ID = 2;
  
        /// <summary>
        /// Named like every constant here, column name plus _COLUMN_ID, which gives the doubled
        /// suffix.
        /// </summary>
        public const int TYPE_COLUMN_ID_COLUMN_ID = 3;
  
        public const int LANGUAGE_ID_COLUMN_ID = 4;
  
        /// <summary>
        /// Last of five ordinals, 1 to 5 in declaration order.
        /// </summary>
        public const int STATISTICAL_SEMANTICS_COLUMN_ID = 5;
  
   
		
    }
}

/*
 * Exposes the full name, name parts, view type code, four false flags and twenty-two column
 * ordinals of sys.foreign_keys as constants. The values are literals, so the name constants and
 * column ordinals stay consistent only if edited together.
 */
using SelsaRen.Common.CommonLib;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysForeignKeysTraits
    {
        public const string FULL_NAME = "[sys].[foreign_keys]";
        public const int ID = -409;
        public const string SCHEMA = "sys";
        public const string NAME = "foreign_keys";
        public const string TYPE = "V";
        
    
        public const bool IS_SYSTEM_TABLE = false;
    
        public const bool IS_TABLE = false;
    
        public const bool IS_FAKE_TABLE = false;
            
        public const bool IS_TABLE_FUNCTION = false;
    
        /// <summary>
        /// An ordinal, 1, distinct from the NAME string constant, which holds the object's own
        /// name.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
  
        public const int OBJECT_ID_COLUMN_ID = 2;
  
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
  
        public const int SCHEMA_ID_COLUMN_ID = 4;
  
        public const int PARENT_OBJECT_ID_COLUMN_ID = 5;
  
        /// <summary>
        /// Ordinal of a column named type, not the TYPE code V declared above.
        /// </summary>
        public const int TYPE_COLUMN_ID = 6;
  
        /// <summary>
        /// Coded columns are followed by their _DESC partner, so each pair has adjacent ordinals: 6
        /// and 7 here, 18 and 19, 20 and 21 below.
        /// </summary>
        public const int TYPE_DESC_COLUMN_ID = 7;
  
        public const int CREATE_DATE_COLUMN_ID = 8;
  
        public const int MODIFY_DATE_COLUMN_ID = 9;
  
        public const int IS_MS_SHIPPED_COLUMN_ID = 10;
  
        public const int IS_PUBLISHED_COLUMN_ID = 11;
  
        public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
  
        /// <summary>
        /// Same name as in the foreign key columns class but a different value, 13 here against 5
        /// there; qualify with the class.
        /// </summary>
        public const int REFERENCED_OBJECT_ID_COLUMN_ID = 13;
  
        public const int KEY_INDEX_ID_COLUMN_ID = 14;
  
        public const int IS_DISABLED_COLUMN_ID = 15;
  
        public const int IS_NOT_FOR_REPLICATION_COLUMN_ID = 16;
  
        public const int IS_NOT_TRUSTED_COLUMN_ID = 17;
  
        public const int DELETE_REFERENTIAL_ACTION_COLUMN_ID = 18;
  
        public const int DELETE_REFERENTIAL_ACTION_DESC_COLUMN_ID = 19;
  
        public const int UPDATE_REFERENTIAL_ACTION_COLUMN_ID = 20;
  
        public const int UPDATE_REFERENTIAL_ACTION_DESC_COLUMN_ID = 21;
  
        /// <summary>
        /// Final ordinal, 22, equal to the column count.
        /// </summary>
        public const int IS_SYSTEM_NAMED_COLUMN_ID = 22;
  
   
		
    }
}

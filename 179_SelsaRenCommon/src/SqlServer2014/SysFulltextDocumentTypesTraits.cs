/*
 * Exposes the full name, name parts, view type code V, four false flags and five column ordinals
 * of sys.fulltext_document_types as constants.
 */
using SelsaRen.Common.CommonLib;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysFulltextDocumentTypesTraits
    {
        public const string FULL_NAME = "[sys].[fulltext_document_types]";
        public const int ID = -104492283;
        public const string SCHEMA = "sys";
        public const string NAME = "fulltext_document_types";
        public const string TYPE = "V";
        
    
        public const bool IS_SYSTEM_TABLE = false;
    
        public const bool IS_TABLE = false;
    
        public const bool IS_FAKE_TABLE = false;
            
        public const bool IS_TABLE_FUNCTION = false;
    
        public const int DOCUMENT_TYPE_COLUMN_ID = 1;
  
        public const int CLASS_ID_COLUMN_ID = 2;
  
        public const int PATH_COLUMN_ID = 3;
  
        /// <summary>
        /// Ordinal of a column named version, 4 here; the semantic statistics class also has
        /// VERSION_COLUMN_ID, with the same value.
        /// </summary>
        public const int VERSION_COLUMN_ID = 4;
  
        public const int MANUFACTURER_COLUMN_ID = 5;
  
   
		
    }
}

/*
 * Exposes the full name, name parts, view type code, flags and three column ordinals of
 * sys.fulltext_index_catalog_usages as constants.
 */
using SelsaRen.Common.CommonLib;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysFulltextIndexCatalogUsagesTraits
    {
        public const string FULL_NAME = "[sys].[fulltext_index_catalog_usages]";
        public const int ID = -482;
        public const string SCHEMA = "sys";
        public const string NAME = "fulltext_index_catalog_usages";
        public const string TYPE = "V";
        
    
        public const bool IS_SYSTEM_TABLE = false;
    
        public const bool IS_TABLE = false;
    
        public const bool IS_FAKE_TABLE = false;
            
        public const bool IS_TABLE_FUNCTION = false;
    
        public const int OBJECT_ID_COLUMN_ID = 1;
  
        public const int INDEX_ID_COLUMN_ID = 2;
  
        /// <summary>
        /// Third and last ordinal; the same constant name is 1 in the fulltext catalogs class.
        /// </summary>
        public const int FULLTEXT_CATALOG_ID_COLUMN_ID = 3;
  
   
		
    }
}

/*
 * Exposes the full name, name parts, view type code, flags and nine column ordinals of
 * sys.fulltext_catalogs as constants.
 */
using SelsaRen.Common.CommonLib;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysFulltextCatalogsTraits
    {
        public const string FULL_NAME = "[sys].[fulltext_catalogs]";
        public const int ID = -440;
        public const string SCHEMA = "sys";
        public const string NAME = "fulltext_catalogs";
        public const string TYPE = "V";
        
    
        public const bool IS_SYSTEM_TABLE = false;
    
        public const bool IS_TABLE = false;
    
        public const bool IS_FAKE_TABLE = false;
            
        public const bool IS_TABLE_FUNCTION = false;
    
        /// <summary>
        /// The catalog ID column comes first here, while in the index catalog usages class the same
        /// name has ordinal 3.
        /// </summary>
        public const int FULLTEXT_CATALOG_ID_COLUMN_ID = 1;
  
        public const int NAME_COLUMN_ID = 2;
  
        public const int PATH_COLUMN_ID = 3;
  
        public const int IS_DEFAULT_COLUMN_ID = 4;
  
        public const int IS_ACCENT_SENSITIVITY_ON_COLUMN_ID = 5;
  
        public const int DATA_SPACE_ID_COLUMN_ID = 6;
  
        public const int FILE_ID_COLUMN_ID = 7;
  
        public const int PRINCIPAL_ID_COLUMN_ID = 8;
  
        /// <summary>
        /// Last of nine ordinals, numbered 1 to 9 without gaps.
        /// </summary>
        public const int IS_IMPORTING_COLUMN_ID = 9;
  
   
		
    }
}

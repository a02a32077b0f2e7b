/*
 * Exposes the full name, name parts, view type code, flags and two column ordinals of
 * sys.fulltext_semantic_languages as constants.
 */
using SelsaRen.Common.CommonLib;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysFulltextSemanticLanguagesTraits
    {
        public const string FULL_NAME = "[sys].[fulltext_semantic_languages]";
        public const int ID = -62495753;
        public const string SCHEMA = "sys";
        public const string NAME = "fulltext_semantic_languages";
        public const string TYPE = "V";
        
    
        public const bool IS_SYSTEM_TABLE = false;
    
        public const bool IS_TABLE = false;
    
        public const bool IS_FAKE_TABLE = false;
            
        public const bool IS_TABLE_FUNCTION = false;
    
        /// <summary>
        /// Values match those in the fulltext languages class, but these are separate constants.
        /// </summary>
        public const int LCID_COLUMN_ID = 1;
  
        public const int NAME_COLUMN_ID = 2;
  
   
		
    }
}

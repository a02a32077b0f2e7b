/*
 * Exposes the full name, name parts, view type code V, four false flags and four column ordinals
 * of sys.fulltext_semantic_language_statistics_database as constants.
 */
using SelsaRen.Common.CommonLib;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysFulltextSemanticLanguageStatisticsDatabaseTraits
    {
        /// <summary>
        /// The longest full name here; it still must match SCHEMA and NAME in brackets.
        /// </summary>
        public const string FULL_NAME = "[sys].[fulltext_semantic_language_statistics_database]";
        public const int ID = -264;
        public const string SCHEMA = "sys";
        public const string NAME = "fulltext_semantic_language_statistics_database";
        public const string TYPE = "V";
        
    
        public const bool IS_SYSTEM_TABLE = false;
    
        public const bool IS_TABLE = false;
    
        public const bool IS_FAKE_TABLE = false;
            
        public const bool IS_TABLE_FUNCTION = false;
    
        public const int DATABASE_ID_COLUMN_ID = 1;
  
        public const int REGISTER_DATE_COLUMN_ID = 2;
  
        public const int REGISTERED_BY_COLUMN_ID = 3;
  
        /// <summary>
        /// Fourth and last ordinal.
        /// </summary>
        public const int VERSION_COLUMN_ID = 4;
  
   
		
    }
}

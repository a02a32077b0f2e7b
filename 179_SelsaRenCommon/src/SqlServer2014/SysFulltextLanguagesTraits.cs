/*
 * Exposes the full name, name parts, view type code, flags and two column ordinals of
 * sys.fulltext_languages as constants.
 */
using SelsaRen.Common.CommonLib;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysFulltextLanguagesTraits
    {
        public const string FULL_NAME = "[sys].[fulltext_languages]";
        public const int ID = -242583247;
        public const string SCHEMA = "sys";
        public const string NAME = "fulltext_languages";
        public const string TYPE = "V";
        
    
        public const bool IS_SYSTEM_TABLE = false;
    
        public const bool IS_TABLE = false;
    
        public const bool IS_FAKE_TABLE = false;
            
        public const bool IS_TABLE_FUNCTION = false;
    
        /// <summary>
        /// Same names and values, 1 and 2, as the semantic languages class, but declared
        /// separately, so a change to one does not reach the other.
        /// </summary>
        public const int LCID_COLUMN_ID = 1;
  
        public const int NAME_COLUMN_ID = 2;
  
   
		
    }
}

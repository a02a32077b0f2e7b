using SelsaRen.Common.CommonLib;

namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Exposes the full name, name parts, view type code, flags and four column ordinals of
    /// sys.fulltext_stopwords as constants.
    /// </summary>
    public static class SysFulltextStopwordsTraits
    {
        public const string FULL_NAME = "[sys].[fulltext_stopwords]";
        public const int ID = -505;
        public const string SCHEMA = "sys";
        public const string NAME = "fulltext_stopwords";
        public const string TYPE = "V";
        
    
        public const bool IS_SYSTEM_TABLE = false;
    
        public const bool IS_TABLE = false;
    
        public const bool IS_FAKE_TABLE = false;
            
        public const bool IS_TABLE_FUNCTION = false;
    
        public const int STOPLIST_ID_COLUMN_ID = 1;
  
        public const int STOPWORD_COLUMN_ID = 2;
  
        /// <summary>
        /// LANGUAGE and LANGUAGE_ID are separate columns with adjacent ordinals, 3 and 4; the
        /// system stopwords class has only the ID, at 2.
        /// </summary>
        public const int LANGUAGE_COLUMN_ID = 3;
  
        public const int LANGUAGE_ID_COLUMN_ID = 4;
  
   
		
    }
}

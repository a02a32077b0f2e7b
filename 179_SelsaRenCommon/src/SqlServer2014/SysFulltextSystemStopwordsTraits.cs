using SelsaRen.Common.CommonLib;

namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Exposes the full name, name parts, view type code V, flags and two column ordinals of
    /// sys.fulltext_system_stopwords as constants.
    /// </summary>
    public static class SysFulltextSystemStopwordsTraits
    {
        public const string FULL_NAME = "[sys].[fulltext_system_stopwords]";
        public const int ID = -377091052;
        public const string SCHEMA = "sys";
        public const string NAME = "fulltext_system_stopwords";
        public const string TYPE = "V";
        
    
        public const bool IS_SYSTEM_TABLE = false;
    
        public const bool IS_TABLE = false;
    
        public const bool IS_FAKE_TABLE = false;
            
        public const bool IS_TABLE_FUNCTION = false;
    
        /// <summary>
        /// Ordinal 1 here, while the stopwords class puts STOPWORD at 2.
        /// </summary>
        public const int STOPWORD_COLUMN_ID = 1;
  
        public const int LANGUAGE_ID_COLUMN_ID = 2;
  
   
		
    }
}

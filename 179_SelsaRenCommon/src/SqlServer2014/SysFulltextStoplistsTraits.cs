using SelsaRen.Common.CommonLib;

namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Exposes the full name, name parts, view type code V, four false flags and five column
    /// ordinals of sys.fulltext_stoplists as constants.
    /// </summary>
    public static class SysFulltextStoplistsTraits
    {
        public const string FULL_NAME = "[sys].[fulltext_stoplists]";
        public const int ID = -504;
        public const string SCHEMA = "sys";
        public const string NAME = "fulltext_stoplists";
        public const string TYPE = "V";
        
    
        public const bool IS_SYSTEM_TABLE = false;
    
        public const bool IS_TABLE = false;
    
        public const bool IS_FAKE_TABLE = false;
            
        public const bool IS_TABLE_FUNCTION = false;
    
        /// <summary>
        /// Ordinal 1, the same value as STOPLIST_ID_COLUMN_ID in the stopwords class.
        /// </summary>
        public const int STOPLIST_ID_COLUMN_ID = 1;
  
        public const int NAME_COLUMN_ID = 2;
  
        public const int CREATE_DATE_COLUMN_ID = 3;
  
        public const int MODIFY_DATE_COLUMN_ID = 4;
  
        /// <summary>
        /// Last of five ordinals.
        /// </summary>
        public const int PRINCIPAL_ID_COLUMN_ID = 5;
  
   
		
    }
}

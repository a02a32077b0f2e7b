/*
 * Exposes the full name, name parts, view type code, flags and seven column ordinals of
 * sys.fulltext_index_fragments as constants.
 */
using SelsaRen.Common.CommonLib;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysFulltextIndexFragmentsTraits
    {
        public const string FULL_NAME = "[sys].[fulltext_index_fragments]";
        public const int ID = -503;
        public const string SCHEMA = "sys";
        public const string NAME = "fulltext_index_fragments";
        public const string TYPE = "V";
        
    
        public const bool IS_SYSTEM_TABLE = false;
    
        public const bool IS_TABLE = false;
    
        public const bool IS_FAKE_TABLE = false;
            
        public const bool IS_TABLE_FUNCTION = false;
    
        /// <summary>
        /// The first column is TABLE_ID rather than the OBJECT_ID that leads most neighbouring view
        /// classes.
        /// </summary>
        public const int TABLE_ID_COLUMN_ID = 1;
  
        public const int FRAGMENT_ID_COLUMN_ID = 2;
  
        public const int FRAGMENT_OBJECT_ID_COLUMN_ID = 3;
  
        public const int TIMESTAMP_COLUMN_ID = 4;
  
        public const int STATUS_COLUMN_ID = 5;
  
        public const int DATA_SIZE_COLUMN_ID = 6;
  
        /// <summary>
        /// Highest ordinal, 7, which equals the column count.
        /// </summary>
        public const int ROW_COUNT_COLUMN_ID = 7;
  
   
		
    }
}

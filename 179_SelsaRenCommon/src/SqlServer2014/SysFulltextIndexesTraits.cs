/*
 * Exposes the full name, name parts, view type code V, four false flags and fifteen column
 * ordinals of sys.fulltext_indexes as constants, numbered 1 to 15 in declaration order.
 */
using SelsaRen.Common.CommonLib;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysFulltextIndexesTraits
    {
        public const string FULL_NAME = "[sys].[fulltext_indexes]";
        public const int ID = -404;
        public const string SCHEMA = "sys";
        public const string NAME = "fulltext_indexes";
        public const string TYPE = "V";
        
    
        public const bool IS_SYSTEM_TABLE = false;
    
        public const bool IS_TABLE = false;
    
        public const bool IS_FAKE_TABLE = false;
            
        public const bool IS_TABLE_FUNCTION = false;
    
        public const int OBJECT_ID_COLUMN_ID = 1;
  
        /// <summary>
        /// Ordinal 2. The unique index ID sits directly after OBJECT_ID and before the catalog ID,
        /// so the ordinals cannot be re-sorted by name.
        /// </summary>
        public const int UNIQUE_INDEX_ID_COLUMN_ID = 2;
  
        public const int FULLTEXT_CATALOG_ID_COLUMN_ID = 3;
  
        public const int IS_ENABLED_COLUMN_ID = 4;
  
        public const int CHANGE_TRACKING_STATE_COLUMN_ID = 5;
  
        /// <summary>
        /// Each _DESC constant directly follows its coded partner: 5 and 6 here, 8 and 9 for crawl
        /// type.
        /// </summary>
        public const int CHANGE_TRACKING_STATE_DESC_COLUMN_ID = 6;
  
        public const int HAS_CRAWL_COMPLETED_COLUMN_ID = 7;
  
        public const int CRAWL_TYPE_COLUMN_ID = 8;
  
        public const int CRAWL_TYPE_DESC_COLUMN_ID = 9;
  
        public const int CRAWL_START_DATE_COLUMN_ID = 10;
  
        public const int CRAWL_END_DATE_COLUMN_ID = 11;
  
        public const int INCREMENTAL_TIMESTAMP_COLUMN_ID = 12;
  
        public const int STOPLIST_ID_COLUMN_ID = 13;
  
        public const int PROPERTY_LIST_ID_COLUMN_ID = 14;
  
        /// <summary>
        /// Last ordinal, 15. A new column belongs after it as 16, since inserting earlier shifts
        /// every later value.
        /// </summary>
        public const int DATA_SPACE_ID_COLUMN_ID = 15;
  
   
		
    }
}

using SelsaRen.Common.CommonLib;

namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Exposes the full name, name parts, view type code, four false flags and twenty-nine column
    /// ordinals of sys.identity_columns as constants. The ordinals follow declaration order from 1
    /// to 29. Several names match constants in other classes with different values, so each must be
    /// read through its own class.
    /// </summary>
    public static class SysIdentityColumnsTraits
    {
        public const string FULL_NAME = "[sys].[identity_columns]";
        public const int ID = -396;
        public const string SCHEMA = "sys";
        public const string NAME = "identity_columns";
        public const string TYPE = "V";
        
    
        public const bool IS_SYSTEM_TABLE = false;
    
        public const bool IS_TABLE = false;
    
        public const bool IS_FAKE_TABLE = false;
            
        public const bool IS_TABLE_FUNCTION = false;
    
        /// <summary>
        /// Ordinal 1. The same name is also 1 in the index and fulltext classes, but each is a
        /// separate constant.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;
  
        public const int NAME_COLUMN_ID = 2;
  
        /// <summary>
        /// Doubled suffix from the naming rule: column name plus _COLUMN_ID. Its value, 3, is
        /// unrelated to COLUMN_ID_COLUMN_ID in other classes.
        /// </summary>
        public const int COLUMN_ID_COLUMN_ID = 3;
  
        public const int SYSTEM_TYPE_ID_COLUMN_ID = 4;
  
        public const int USER_TYPE_ID_COLUMN_ID = 5;
  
        public const int MAX_LENGTH_COLUMN_ID = 6;
  
        public const int PRECISION_COLUMN_ID = 7;
  
        public const int SCALE_COLUMN_ID = 8;
  
        public const int COLLATION_NAME_COLUMN_ID = 9;
  
        public const int IS_NULLABLE_COLUMN_ID = 10;
  
        public const int IS_ANSI_PADDED_COLUMN_ID = 11;
  
        public const int IS_ROWGUIDCOL_COLUMN_ID = 12;
  
        public const int IS_IDENTITY_COLUMN_ID = 13;
  
        public const int IS_FILESTREAM_COLUMN_ID = 14;
  
        public const int IS_REPLICATED_COLUMN_ID = 15;
  
        public const int IS_NON_SQL_SUBSCRIBED_COLUMN_ID = 16;
  
        public const int IS_MERGE_PUBLISHED_COLUMN_ID = 17;
  
        public const int IS_DTS_REPLICATED_COLUMN_ID = 18;
  
        public const int IS_XML_DOCUMENT_COLUMN_ID = 19;
  
        public const int XML_COLLECTION_ID_COLUMN_ID = 20;
  
        public const int DEFAULT_OBJECT_ID_COLUMN_ID = 21;
  
        public const int RULE_OBJECT_ID_COLUMN_ID = 22;
  
        /// <summary>
        /// Seed, increment and last value are consecutive, 23 to 25; reordering them would swap
        /// which column a caller reads.
        /// </summary>
        public const int SEED_VALUE_COLUMN_ID = 23;
  
        public const int INCREMENT_VALUE_COLUMN_ID = 24;
  
        public const int LAST_VALUE_COLUMN_ID = 25;
  
        public const int IS_NOT_FOR_REPLICATION_COLUMN_ID = 26;
  
        /// <summary>
        /// IS_COMPUTED is 27 here; in other classes flags of similar name have unrelated positions.
        /// </summary>
        public const int IS_COMPUTED_COLUMN_ID = 27;
  
        public const int IS_SPARSE_COLUMN_ID = 28;
  
        /// <summary>
        /// Highest ordinal, 29, equal to the column count.
        /// </summary>
        public const int IS_COLUMN_SET_COLUMN_ID = 29;
  
   
		
    }
}

/*
 * Holds constants for the sys.all_columns catalog view, the only layout here outside the
 * INFORMATION_SCHEMA schema, with lowercase SCHEMA and NAME and a small negative ID. It gives 25
 * contiguous 1-based column ordinals, from object_id at 1 to is_column_set at 25. Type and size
 * columns come early and flag columns later.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysAllColumnsTraits
    {    
        public const string FULL_NAME = "[sys].[all_columns]";
        public const int ID = -103;
        public const string SCHEMA = "sys";
        public const string NAME = "all_columns";
        public const string TYPE = "V";
        /// <summary>
        /// TYPE is "V" here too and IS_SYSTEM_TABLE is false, so these constants mark the object as
        /// a view rather than a system table.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;  
        
        /// <summary>
        /// Every member name ends in _COLUMN_ID, so the ordinal for the column_id column is
        /// COLUMN_ID_COLUMN_ID, value 3, and the ordinal for object_id is OBJECT_ID_COLUMN_ID,
        /// value 1.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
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
        public const int IS_COMPUTED_COLUMN_ID = 14;
        public const int IS_FILESTREAM_COLUMN_ID = 15;
        public const int IS_REPLICATED_COLUMN_ID = 16;
        public const int IS_NON_SQL_SUBSCRIBED_COLUMN_ID = 17;
        public const int IS_MERGE_PUBLISHED_COLUMN_ID = 18;
        public const int IS_DTS_REPLICATED_COLUMN_ID = 19;
        public const int IS_XML_DOCUMENT_COLUMN_ID = 20;
        public const int XML_COLLECTION_ID_COLUMN_ID = 21;
        public const int DEFAULT_OBJECT_ID_COLUMN_ID = 22;
        public const int RULE_OBJECT_ID_COLUMN_ID = 23;
        public const int IS_SPARSE_COLUMN_ID = 24;
        public const int IS_COLUMN_SET_COLUMN_ID = 25;
    }
}

/*
 * Holds three constant classes for column catalog views: sys.all_columns, sys.columns and
 * sys.computed_columns. Each has the same identity fields and false flags as the other trait
 * classes and then numbers its columns from 1. The first two share all twenty-five positions. The
 * computed-columns class keeps 1 to 13 and then reorders and extends the list to 28, so a constant
 * name has to be taken from the class of the view actually being read.
 */
namespace SelsaRen.Common.SqlServer2008
{
    // sys.system_views

    public static class SysAllColumnsTraits
    {
        /// <summary>
        /// SysAllColumnsTraits is declared in this file, not in one named after it, so a search by
        /// file name will not find it.
        /// </summary>
        public const string FULL_NAME = "[sys].[all_columns]";
        public const int ID = -103;
        public const string SCHEMA = "sys";
        public const string NAME = "all_columns";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        
        /// <summary>
        /// Positions 1 to 25 here are identical to those in SysColumnsTraits; if the two lists are
        /// to stay matched, a change to one needs the same change in the other.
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
    
    /// <summary>
    /// Uses the same column numbering as SysAllColumnsTraits and differs only in FULL_NAME, NAME
    /// and ID.
    /// </summary>
    public static class SysColumnsTraits
    {
        public const string FULL_NAME = "[sys].[columns]";
        public const int ID = -391;
        public const string SCHEMA = "sys";
        public const string NAME = "columns";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        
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
    
    /// <summary>
    /// Keeps the positions of the other two classes up to IS_IDENTITY at 13, then shifts.
    /// IS_COMPUTED moves from 14 to 26, and every column from IS_FILESTREAM through RULE_OBJECT_ID
    /// drops back by one.
    /// </summary>
    public static class SysComputedColumnsTraits
    {
        public const string FULL_NAME = "[sys].[computed_columns]";
        public const int ID = -395;
        public const string SCHEMA = "sys";
        public const string NAME = "computed_columns";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        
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
        /// <summary>
        /// Worked case: SysColumnsTraits.IS_FILESTREAM_COLUMN_ID is 15, and used against this view
        /// it would land on IS_REPLICATED, because this class puts IS_FILESTREAM at 14.
        /// </summary>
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
        /// DEFINITION, USES_DATABASE_COLLATION and IS_PERSISTED fill 23 to 25, the positions the
        /// other two classes give to RULE_OBJECT_ID, IS_SPARSE and IS_COLUMN_SET.
        /// </summary>
        public const int DEFINITION_COLUMN_ID = 23;
        public const int USES_DATABASE_COLLATION_COLUMN_ID = 24;
        public const int IS_PERSISTED_COLUMN_ID = 25;
        public const int IS_COMPUTED_COLUMN_ID = 26;
        /// <summary>
        /// IS_SPARSE and IS_COLUMN_SET end the list at 27 and 28, three places later than in the
        /// other two classes.
        /// </summary>
        public const int IS_SPARSE_COLUMN_ID = 27;
        public const int IS_COLUMN_SET_COLUMN_ID = 28;
    }
}

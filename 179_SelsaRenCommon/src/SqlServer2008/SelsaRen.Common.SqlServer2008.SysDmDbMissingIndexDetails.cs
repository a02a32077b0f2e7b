/*
 * Holds compile-time constants for the SQL Server object [sys].[dm_db_missing_index_details]: its
 * bracket-quoted full name, schema and name, a numeric ID, a type code, four kind flags, and
 * 1-based ordinals for its seven columns. Every member is const, so the values are copied into
 * calling assemblies when they compile, and changing one means rebuilding those callers.
 */
namespace SelsaRen.Common.SqlServer2008
{

    /// <summary>
    /// SqlSystemViewTraits
    /// </summary>
    public static class SysDmDbMissingIndexDetailsTraits
    {
        #region Constants
        

        /// <summary>
        /// Equals "[" + SCHEMA + "].[" + NAME + "]", so keep all three in step when editing any
        /// one.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_db_missing_index_details]";

        public const int ID = -836153001;

        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_missing_index_details";
        public const string TYPE = "V";
          
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;



        #region Columns



        /// <summary>
        /// Ordinals run 1 through 7 in declaration order with no gaps, so the highest value is the
        /// column count.
        /// </summary>
        public const int INDEX_HANDLE_COLUMN_ID = 1;
        
        public const int DATABASE_ID_COLUMN_ID = 2;
        
        public const int OBJECT_ID_COLUMN_ID = 3;
        
        public const int EQUALITY_COLUMNS_COLUMN_ID = 4;
        
        public const int INEQUALITY_COLUMNS_COLUMN_ID = 5;
        
        public const int INCLUDED_COLUMNS_COLUMN_ID = 6;
        
        public const int STATEMENT_COLUMN_ID = 7;
        #endregion



        #endregion



    }

}

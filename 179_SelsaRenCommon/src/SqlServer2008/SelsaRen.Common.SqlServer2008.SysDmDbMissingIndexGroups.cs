/*
 * Names [sys].[dm_db_missing_index_groups] and fixes the ordinals of its two columns, together
 * with the same identity constants the sibling traits classes carry.
 */
namespace SelsaRen.Common.SqlServer2008
{

    /// <summary>
    /// SqlSystemViewTraits
    /// </summary>
    public static class SysDmDbMissingIndexGroupsTraits
    {
        #region Constants
        

        public const string FULL_NAME = "[sys].[dm_db_missing_index_groups]";

        public const int ID = -663312131;

        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_missing_index_groups";
        public const string TYPE = "V";
          
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;



        #region Columns



        /// <summary>
        /// Ordinals are per object. INDEX_HANDLE is 2 here but 1 in
        /// SysDmDbMissingIndexDetailsTraits, so the two constants cannot be swapped for each other.
        /// </summary>
        public const int INDEX_GROUP_HANDLE_COLUMN_ID = 1;
        
        public const int INDEX_HANDLE_COLUMN_ID = 2;
        #endregion



        #endregion



    }

}

/*
 * Gives the full name, schema, bare name, "V" type code and four false flags of the missing-index
 * groups view in the sys schema, with its two column positions, 1 and 2.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmDbMissingIndexGroupsTraits
    {
        public const string FULL_NAME = "[sys].[dm_db_missing_index_groups]";

        public const int ID = -663312131;

        public const string SCHEMA = "sys";
    
        public const string NAME = @"dm_db_missing_index_groups";
    
        public const string TYPE = @"V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// The group handle comes before the index handle, which SysDmDbMissingIndexDetailsTraits
        /// also lists first.
        /// </summary>
        public const int INDEX_GROUP_HANDLE_COLUMN_ID = 1;

        public const int INDEX_HANDLE_COLUMN_ID = 2;

    } /* SysDmDbMissingIndexGroupsTraits */

} /* SelsaRen.Common.SqlServer2017 */

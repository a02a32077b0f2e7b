/*
 * Names the missing-index columns function in the sys schema and gives the positions, 1 to 3, of
 * its three columns next to its name parts, type code and four false flags.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmDbMissingIndexColumnsTraits
    {
        public const string FULL_NAME = "[sys].[dm_db_missing_index_columns]";

        public const int ID = -963369315;

        public const string SCHEMA = "sys";
    
        public const string NAME = @"dm_db_missing_index_columns";
    
        public const string TYPE = @"IF";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// This constant is the position of the column_id column, which is 1; it is not itself a
        /// column id value from the result.
        /// </summary>
        public const int COLUMN_ID_COLUMN_ID = 1;

        public const int COLUMN_NAME_COLUMN_ID = 2;

        public const int COLUMN_USAGE_COLUMN_ID = 3;

    } /* SysDmDbMissingIndexColumnsTraits */

} /* SelsaRen.Common.SqlServer2017 */

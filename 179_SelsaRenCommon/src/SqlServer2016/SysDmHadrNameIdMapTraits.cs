/*
 * Names [sys].[dm_hadr_name_id_map] and gives 1-based ids for its four columns.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmHadrNameIdMapTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_name_id_map]";
        public const int ID = -851643926;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_name_id_map";
        public const string TYPE = "V";
        
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #endregion

        #region ColumnColumn Traits
        /// <summary>
        /// AG_NAME, AG_ID, AG_RESOURCE_ID and AG_GROUP_ID take ids 1 to 4 in that order; AG_ID is
        /// id 3 in the automatic seeding traits.
        /// </summary>
        public const int AG_NAME_COLUMN_ID = 1;

        public const int AG_ID_COLUMN_ID = 2;

        public const int AG_RESOURCE_ID_COLUMN_ID = 3;

        public const int AG_GROUP_ID_COLUMN_ID = 4;
        #endregion
        
    }
}

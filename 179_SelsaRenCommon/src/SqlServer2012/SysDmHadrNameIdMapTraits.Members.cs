/*
 * Constants for dm_hadr_name_id_map: names, type code, four flags and four column positions, all
 * of them prefixed AG_.
 */
namespace SelsaRen.Common.SqlServer2012
{
    // Generated from [sys].[dm_hadr_name_id_map]
    public static class SysDmHadrNameIdMapTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_name_id_map]";
        /// <summary>
        /// Compared or switched on as an int. Being const, it is fixed into callers when they are
        /// built.
        /// </summary>
        public const int ID = -851643926;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_name_id_map";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int AG_NAME_COLUMN_ID = 1;
        public const int AG_ID_COLUMN_ID = 2;
        public const int AG_RESOURCE_ID_COLUMN_ID = 3;
        public const int AG_GROUP_ID_COLUMN_ID = 4;
    }
}

/*
 * Constants for the SQL Server 2017 view sys.dm_hadr_name_id_map, with name and type values, flags
 * and four column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
    
    #region traits

    public static class SysDmHadrNameIdMapTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_name_id_map]";
        public const int ID = -851643926;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_name_id_map";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #region column IDs

        /// <summary>
        /// Ordinals run from 1 to 4 in view order. AG_RESOURCE_ID is at 3 here, unlike its ordinal
        /// 1 in the instance-node-map class.
        /// </summary>
        public const int AG_NAME_COLUMN_ID = 1;
        public const int AG_ID_COLUMN_ID = 2;
        public const int AG_RESOURCE_ID_COLUMN_ID = 3;
        public const int AG_GROUP_ID_COLUMN_ID = 4;

        #endregion
    }

    #endregion
}

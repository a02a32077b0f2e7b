/*
 * Constants for the SQL Server 2017 view sys.dm_hadr_cluster: name strings, id, view type code,
 * classification flags and five column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{

    #region traits

    public static class SysDmHadrClusterTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_cluster]";
        public const int ID = -951091328;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_cluster";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #region column IDs

        public const int CLUSTER_NAME_COLUMN_ID = 1;
        /// <summary>
        /// After CLUSTER_NAME at 1, QUORUM_TYPE and QUORUM_STATE are each followed by their _DESC
        /// column, giving the pairs 2 and 3, then 4 and 5.
        /// </summary>
        public const int QUORUM_TYPE_COLUMN_ID = 2;
        public const int QUORUM_TYPE_DESC_COLUMN_ID = 3;
        public const int QUORUM_STATE_COLUMN_ID = 4;
        public const int QUORUM_STATE_DESC_COLUMN_ID = 5;

        #endregion
    }

    #endregion
}

/*
 * Names [sys].[dm_hadr_cluster] and numbers its five columns from 1: the cluster name, then quorum
 * type and quorum state, each followed by its description.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmHadrClusterTraits
    {
        /// <summary>
        /// Bracketed copy of SCHEMA and NAME; keep the three in step.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_hadr_cluster]";
        public const int ID = -951091328;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_cluster";
        public const string TYPE = "V";
        
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #endregion

        #region ColumnColumn Traits
        /// <summary>
        /// Id 1 is the first column; subtract one for a 0-based DbDataReader ordinal.
        /// </summary>
        public const int CLUSTER_NAME_COLUMN_ID = 1;

        public const int QUORUM_TYPE_COLUMN_ID = 2;

        public const int QUORUM_TYPE_DESC_COLUMN_ID = 3;

        public const int QUORUM_STATE_COLUMN_ID = 4;

        public const int QUORUM_STATE_DESC_COLUMN_ID = 5;
        #endregion
        
    }
}

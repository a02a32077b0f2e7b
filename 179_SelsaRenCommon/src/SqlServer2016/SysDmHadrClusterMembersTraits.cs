/*
 * Holds the quoted name, schema, name, type code and flags of [sys].[dm_hadr_cluster_members]
 * together with six column ids.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmHadrClusterMembersTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_cluster_members]";
        public const int ID = -661340934;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_cluster_members";
        public const string TYPE = "V";
        
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #endregion

        #region ColumnColumn Traits
        /// <summary>
        /// Member name is id 1 here and in the cluster networks traits; type and state codes follow
        /// at 2 and 4, each with a description one id later.
        /// </summary>
        public const int MEMBER_NAME_COLUMN_ID = 1;

        public const int MEMBER_TYPE_COLUMN_ID = 2;

        public const int MEMBER_TYPE_DESC_COLUMN_ID = 3;

        public const int MEMBER_STATE_COLUMN_ID = 4;

        public const int MEMBER_STATE_DESC_COLUMN_ID = 5;

        public const int NUMBER_OF_QUORUM_VOTES_COLUMN_ID = 6;
        #endregion
        
    }
}

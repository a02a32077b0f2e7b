/*
 * Constants for dm_hadr_cluster: names, type code, four flags and five column positions.
 */
namespace SelsaRen.Common.SqlServer2012
{
    // Generated from [sys].[dm_hadr_cluster]
    public static class SysDmHadrClusterTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_cluster]";
        /// <summary>
        /// Being a const int, this can serve as a switch case label next to the IDs of the other
        /// classes here, all of which differ.
        /// </summary>
        public const int ID = -951091328;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_cluster";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int CLUSTER_NAME_COLUMN_ID = 1;
        /// <summary>
        /// QUORUM_TYPE and QUORUM_STATE each sit one before their description: 2 and 3, 4 and 5.
        /// </summary>
        public const int QUORUM_TYPE_COLUMN_ID = 2;
        public const int QUORUM_TYPE_DESC_COLUMN_ID = 3;
        public const int QUORUM_STATE_COLUMN_ID = 4;
        public const int QUORUM_STATE_DESC_COLUMN_ID = 5;
    }
}

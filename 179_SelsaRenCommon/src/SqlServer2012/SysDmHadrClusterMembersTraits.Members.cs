/*
 * Constants for dm_hadr_cluster_members: names, type code, four flags and six column positions,
 * ending with NUMBER_OF_QUORUM_VOTES at 6.
 */
namespace SelsaRen.Common.SqlServer2012
{
    // Generated from [sys].[dm_hadr_cluster_members]
    public static class SysDmHadrClusterMembersTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_cluster_members]";
        public const int ID = -661340934;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_cluster_members";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int MEMBER_NAME_COLUMN_ID = 1;
        /// <summary>
        /// MEMBER_TYPE at 2 and MEMBER_STATE at 4 each have their description column right after,
        /// at 3 and 5.
        /// </summary>
        public const int MEMBER_TYPE_COLUMN_ID = 2;
        public const int MEMBER_TYPE_DESC_COLUMN_ID = 3;
        public const int MEMBER_STATE_COLUMN_ID = 4;
        public const int MEMBER_STATE_DESC_COLUMN_ID = 5;
        public const int NUMBER_OF_QUORUM_VOTES_COLUMN_ID = 6;
    }
}

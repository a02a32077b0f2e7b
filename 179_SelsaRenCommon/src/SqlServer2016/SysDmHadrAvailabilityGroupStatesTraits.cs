/*
 * Holds the quoted name and parts of [sys].[dm_hadr_availability_group_states] and the ids of its
 * eight columns. After the group id and primary replica at 1 and 2, three health codes each sit on
 * an odd id with their descriptions on the next even id.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmHadrAvailabilityGroupStatesTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_availability_group_states]";
        public const int ID = -683019598;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_availability_group_states";
        public const string TYPE = "V";
        
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #endregion

        #region ColumnColumn Traits
        public const int GROUP_ID_COLUMN_ID = 1;

        public const int PRIMARY_REPLICA_COLUMN_ID = 2;

        public const int PRIMARY_RECOVERY_HEALTH_COLUMN_ID = 3;

        public const int PRIMARY_RECOVERY_HEALTH_DESC_COLUMN_ID = 4;

        public const int SECONDARY_RECOVERY_HEALTH_COLUMN_ID = 5;

        public const int SECONDARY_RECOVERY_HEALTH_DESC_COLUMN_ID = 6;

        /// <summary>
        /// Last code/description pair; id 8 is also the column count.
        /// </summary>
        public const int SYNCHRONIZATION_HEALTH_COLUMN_ID = 7;

        public const int SYNCHRONIZATION_HEALTH_DESC_COLUMN_ID = 8;
        #endregion
        
    }
}

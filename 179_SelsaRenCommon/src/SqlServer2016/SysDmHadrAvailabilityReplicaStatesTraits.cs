/*
 * Constants for [sys].[dm_hadr_availability_replica_states], sixteen columns with ids 1 to 16.
 * From id 4 to 13 each state or health code is followed directly by its description, and ids 14 to
 * 16 describe the last connection error.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmHadrAvailabilityReplicaStatesTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_availability_replica_states]";
        /// <summary>
        /// A negative number kept as given; being const, it is fixed into callers when they
        /// compile.
        /// </summary>
        public const int ID = -744484871;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_availability_replica_states";
        public const string TYPE = "V";
        
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #endregion

        #region ColumnColumn Traits
        public const int REPLICA_ID_COLUMN_ID = 1;

        public const int GROUP_ID_COLUMN_ID = 2;

        public const int IS_LOCAL_COLUMN_ID = 3;

        /// <summary>
        /// Layout of the pairs: role at 4 and role description at 5, operational state 6/7,
        /// connected state 8/9, recovery health 10/11, synchronization health 12/13.
        /// </summary>
        public const int ROLE_COLUMN_ID = 4;

        public const int ROLE_DESC_COLUMN_ID = 5;

        public const int OPERATIONAL_STATE_COLUMN_ID = 6;

        public const int OPERATIONAL_STATE_DESC_COLUMN_ID = 7;

        public const int CONNECTED_STATE_COLUMN_ID = 8;

        public const int CONNECTED_STATE_DESC_COLUMN_ID = 9;

        public const int RECOVERY_HEALTH_COLUMN_ID = 10;

        public const int RECOVERY_HEALTH_DESC_COLUMN_ID = 11;

        public const int SYNCHRONIZATION_HEALTH_COLUMN_ID = 12;

        public const int SYNCHRONIZATION_HEALTH_DESC_COLUMN_ID = 13;

        public const int LAST_CONNECT_ERROR_NUMBER_COLUMN_ID = 14;

        public const int LAST_CONNECT_ERROR_DESCRIPTION_COLUMN_ID = 15;

        public const int LAST_CONNECT_ERROR_TIMESTAMP_COLUMN_ID = 16;
        #endregion
        
    }
}

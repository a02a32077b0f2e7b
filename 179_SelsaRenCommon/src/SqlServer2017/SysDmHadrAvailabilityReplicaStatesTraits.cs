/*
 * Constants for the SQL Server 2017 view sys.dm_hadr_availability_replica_states: its quoted name,
 * id, schema, name, view type code, four false flags and sixteen column ordinals. The column
 * constants follow the view's column order, so a column's position is its ordinal without any name
 * lookup.
 */
namespace SelsaRen.Common.SqlServer2017
{

    #region traits

    public static class SysDmHadrAvailabilityReplicaStatesTraits
    {
        public const string FULL_NAME = "[sys].[dm_hadr_availability_replica_states]";
        public const int ID = -744484871;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_hadr_availability_replica_states";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #region column IDs

        public const int REPLICA_ID_COLUMN_ID = 1;
        public const int GROUP_ID_COLUMN_ID = 2;
        public const int IS_LOCAL_COLUMN_ID = 3;
        /// <summary>
        /// Ordinals 4 through 13 alternate a code column with its _DESC text column; for example,
        /// ROLE is at 4 and ROLE_DESC at 5.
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
        /// <summary>
        /// The three last-connect-error columns take the final ordinals, 14 to 16, so a column
        /// added after them would take 17.
        /// </summary>
        public const int LAST_CONNECT_ERROR_NUMBER_COLUMN_ID = 14;
        public const int LAST_CONNECT_ERROR_DESCRIPTION_COLUMN_ID = 15;
        public const int LAST_CONNECT_ERROR_TIMESTAMP_COLUMN_ID = 16;

        #endregion
    }

    #endregion
}

/*
 * Holds fixed metadata for a set of SQL Server system views and two inline table-valued functions,
 * with one static class per object, each made only of compile-time constants. Every class gives a
 * bracketed full name, a numeric ID, the schema and bare name, a sys.objects type code, four
 * boolean flags, and one column ordinal per column, numbered from 1 without gaps in declaration
 * order. There are no methods, no shared state and no required call order; callers read the
 * constants directly. C# copies const values into the assemblies that use them, so a changed value
 * reaches those assemblies only after they are rebuilt.
 */
namespace SelsaRen.Common.SqlServer2016
{
	/// <summary>
	/// Covers [sys].[dm_resource_governor_resource_pools] and has 47 column ordinals, the most of
	/// any class here. They run from POOL_ID at 1 to TOTAL_CPU_USAGE_PREEMPTIVE_MS at 47. Inserting
	/// a column in the middle means renumbering every constant after it, so the sequence stays
	/// contiguous and the last ordinal still equals the column count.
	/// </summary>
	public static class SysDmResourceGovernorResourcePoolsTraits
	{
		/// <summary>
		/// FULL_NAME is its own literal, not built from SCHEMA and NAME. In every class here it
		/// still equals "[" + SCHEMA + "].[" + NAME + "]", so editing either part means editing
		/// FULL_NAME by hand to keep that match.
		/// </summary>
		public const string FULL_NAME = "[sys].[dm_resource_governor_resource_pools]";
		/// <summary>
		/// ID is a plain negative literal that is not computed from the name or schema anywhere in
		/// this code, so each value has to be entered as is. All 22 classes here carry distinct
		/// values, so an ID identifies exactly one class in this namespace.
		/// </summary>
		public const int ID = -641734695;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_resource_governor_resource_pools";
		/// <summary>
		/// "V" is the sys.objects type code for a view. Twenty of the 22 classes here use it, and
		/// the remaining two use "IF".
		/// </summary>
		public const string TYPE = "V";
		/// <summary>
		/// The four IS_ flags are false in every class in this namespace. They are independent
		/// constants rather than values derived from TYPE, so changing TYPE leaves them untouched.
		/// </summary>
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Column ordinals are 1-based, while a SqlDataReader index is zero-based. When a query
		/// returns the columns in this declared order, the reader index is the ordinal minus one,
		/// so POOL_ID_COLUMN_ID 1 maps to index 0.
		/// </summary>
		public const int POOL_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		/// <summary>
		/// STATISTICS_START_TIME is 3 here but 5 in the workload groups class, because each class
		/// numbers only its own columns. A constant name means nothing without its class.
		/// </summary>
		public const int STATISTICS_START_TIME_COLUMN_ID = 3;
		public const int TOTAL_CPU_USAGE_MS_COLUMN_ID = 4;
		public const int CACHE_MEMORY_KB_COLUMN_ID = 5;
		public const int COMPILE_MEMORY_KB_COLUMN_ID = 6;
		public const int USED_MEMGRANT_KB_COLUMN_ID = 7;
		public const int TOTAL_MEMGRANT_COUNT_COLUMN_ID = 8;
		public const int TOTAL_MEMGRANT_TIMEOUT_COUNT_COLUMN_ID = 9;
		public const int ACTIVE_MEMGRANT_COUNT_COLUMN_ID = 10;
		public const int ACTIVE_MEMGRANT_KB_COLUMN_ID = 11;
		public const int MEMGRANT_WAITER_COUNT_COLUMN_ID = 12;
		public const int MAX_MEMORY_KB_COLUMN_ID = 13;
		public const int USED_MEMORY_KB_COLUMN_ID = 14;
		public const int TARGET_MEMORY_KB_COLUMN_ID = 15;
		public const int OUT_OF_MEMORY_COUNT_COLUMN_ID = 16;
		public const int MIN_CPU_PERCENT_COLUMN_ID = 17;
		public const int MAX_CPU_PERCENT_COLUMN_ID = 18;
		public const int MIN_MEMORY_PERCENT_COLUMN_ID = 19;
		public const int MAX_MEMORY_PERCENT_COLUMN_ID = 20;
		public const int CAP_CPU_PERCENT_COLUMN_ID = 21;
		public const int MIN_IOPS_PER_VOLUME_COLUMN_ID = 22;
		public const int MAX_IOPS_PER_VOLUME_COLUMN_ID = 23;
		/// <summary>
		/// Ordinals 24–30 and 31–37 form a read group and a write group of seven in matching order.
		/// Each WRITE_ ordinal is its READ_ counterpart plus 7, for example READ_BYTES_TOTAL 28 and
		/// WRITE_BYTES_TOTAL 35.
		/// </summary>
		public const int READ_IO_QUEUED_TOTAL_COLUMN_ID = 24;
		public const int READ_IO_ISSUED_TOTAL_COLUMN_ID = 25;
		public const int READ_IO_COMPLETED_TOTAL_COLUMN_ID = 26;
		public const int READ_IO_THROTTLED_TOTAL_COLUMN_ID = 27;
		public const int READ_BYTES_TOTAL_COLUMN_ID = 28;
		public const int READ_IO_STALL_TOTAL_MS_COLUMN_ID = 29;
		public const int READ_IO_STALL_QUEUED_MS_COLUMN_ID = 30;
		public const int WRITE_IO_QUEUED_TOTAL_COLUMN_ID = 31;
		public const int WRITE_IO_ISSUED_TOTAL_COLUMN_ID = 32;
		public const int WRITE_IO_COMPLETED_TOTAL_COLUMN_ID = 33;
		public const int WRITE_IO_THROTTLED_TOTAL_COLUMN_ID = 34;
		public const int WRITE_BYTES_TOTAL_COLUMN_ID = 35;
		public const int WRITE_IO_STALL_TOTAL_MS_COLUMN_ID = 36;
		public const int WRITE_IO_STALL_QUEUED_MS_COLUMN_ID = 37;
		/// <summary>
		/// The four IO_ISSUE and RESERVED_IO ordinals, 38–42, sit between the write group and the
		/// CPU group. Reordering them would shift every CPU ordinal from 43 on.
		/// </summary>
		public const int IO_ISSUE_VIOLATIONS_TOTAL_COLUMN_ID = 38;
		public const int IO_ISSUE_DELAY_TOTAL_MS_COLUMN_ID = 39;
		public const int IO_ISSUE_AHEAD_TOTAL_MS_COLUMN_ID = 40;
		public const int RESERVED_IO_LIMITED_BY_VOLUME_TOTAL_COLUMN_ID = 41;
		public const int IO_ISSUE_DELAY_NON_THROTTLED_TOTAL_MS_COLUMN_ID = 42;
		public const int TOTAL_CPU_DELAYED_MS_COLUMN_ID = 43;
		public const int TOTAL_CPU_ACTIVE_MS_COLUMN_ID = 44;
		public const int TOTAL_CPU_VIOLATION_DELAY_MS_COLUMN_ID = 45;
		public const int TOTAL_CPU_VIOLATION_SEC_COLUMN_ID = 46;
		/// <summary>
		/// Numbering starts at 1 with no gaps, so this last ordinal, 47, also equals the column
		/// count.
		/// </summary>
		public const int TOTAL_CPU_USAGE_PREEMPTIVE_MS_COLUMN_ID = 47;
	}
	/// <summary>
	/// Covers [sys].[dm_resource_governor_workload_groups] with 28 contiguous ordinals. It shares
	/// the names NAME, POOL_ID, STATISTICS_START_TIME, TOTAL_CPU_USAGE_MS and
	/// TOTAL_CPU_USAGE_PREEMPTIVE_MS with the pools class. Of these, only NAME has the same value,
	/// 2, in both classes.
	/// </summary>
	public static class SysDmResourceGovernorWorkloadGroupsTraits
	{
		public const string FULL_NAME = "[sys].[dm_resource_governor_workload_groups]";
		public const int ID = -237633642;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_resource_governor_workload_groups";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int GROUP_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		/// <summary>
		/// POOL_ID is 3 here and 1 in the pools class. Code matching rows of the two objects on
		/// this column must read position 3 on one side and position 1 on the other.
		/// </summary>
		public const int POOL_ID_COLUMN_ID = 3;
		public const int EXTERNAL_POOL_ID_COLUMN_ID = 4;
		public const int STATISTICS_START_TIME_COLUMN_ID = 5;
		public const int TOTAL_REQUEST_COUNT_COLUMN_ID = 6;
		public const int TOTAL_QUEUED_REQUEST_COUNT_COLUMN_ID = 7;
		public const int ACTIVE_REQUEST_COUNT_COLUMN_ID = 8;
		public const int QUEUED_REQUEST_COUNT_COLUMN_ID = 9;
		public const int TOTAL_CPU_LIMIT_VIOLATION_COUNT_COLUMN_ID = 10;
		/// <summary>
		/// TOTAL_CPU_USAGE_MS is 11 here and 4 in the pools class. The zero-based reader indexes
		/// are therefore 10 and 3.
		/// </summary>
		public const int TOTAL_CPU_USAGE_MS_COLUMN_ID = 11;
		public const int MAX_REQUEST_CPU_TIME_MS_COLUMN_ID = 12;
		public const int BLOCKED_TASK_COUNT_COLUMN_ID = 13;
		public const int TOTAL_LOCK_WAIT_COUNT_COLUMN_ID = 14;
		public const int TOTAL_LOCK_WAIT_TIME_MS_COLUMN_ID = 15;
		public const int TOTAL_QUERY_OPTIMIZATION_COUNT_COLUMN_ID = 16;
		public const int TOTAL_SUBOPTIMAL_PLAN_GENERATION_COUNT_COLUMN_ID = 17;
		public const int TOTAL_REDUCED_MEMGRANT_COUNT_COLUMN_ID = 18;
		public const int MAX_REQUEST_GRANT_MEMORY_KB_COLUMN_ID = 19;
		public const int ACTIVE_PARALLEL_THREAD_COUNT_COLUMN_ID = 20;
		public const int IMPORTANCE_COLUMN_ID = 21;
		public const int REQUEST_MAX_MEMORY_GRANT_PERCENT_COLUMN_ID = 22;
		public const int REQUEST_MAX_CPU_TIME_SEC_COLUMN_ID = 23;
		public const int REQUEST_MEMORY_GRANT_TIMEOUT_SEC_COLUMN_ID = 24;
		public const int GROUP_MAX_REQUESTS_COLUMN_ID = 25;
		/// <summary>
		/// MAX_DOP at 26 and EFFECTIVE_MAX_DOP at 27 are adjacent. Any column added between them
		/// would move EFFECTIVE_MAX_DOP and TOTAL_CPU_USAGE_PREEMPTIVE_MS up by one.
		/// </summary>
		public const int MAX_DOP_COLUMN_ID = 26;
		public const int EFFECTIVE_MAX_DOP_COLUMN_ID = 27;
		/// <summary>
		/// This last ordinal, 28, equals the column count.
		/// </summary>
		public const int TOTAL_CPU_USAGE_PREEMPTIVE_MS_COLUMN_ID = 28;
	}
	/// <summary>
	/// Covers [sys].[dm_server_audit_status] with eight ordinals. STATUS at 3 is followed directly
	/// by STATUS_DESC at 4. The services and TCP listener classes below keep the same adjacent
	/// code-and-_DESC pairing.
	/// </summary>
	public static class SysDmServerAuditStatusTraits
	{
		public const string FULL_NAME = "[sys].[dm_server_audit_status]";
		public const int ID = -119413159;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_server_audit_status";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int AUDIT_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		/// <summary>
		/// STATUS is 3 here but 4 in the services class, so the audit and services objects can't
		/// share a STATUS ordinal.
		/// </summary>
		public const int STATUS_COLUMN_ID = 3;
		public const int STATUS_DESC_COLUMN_ID = 4;
		public const int STATUS_TIME_COLUMN_ID = 5;
		public const int EVENT_SESSION_ADDRESS_COLUMN_ID = 6;
		public const int AUDIT_FILE_PATH_COLUMN_ID = 7;
		public const int AUDIT_FILE_SIZE_COLUMN_ID = 8;
	}
	/// <summary>
	/// Covers [sys].[dm_server_memory_dumps] with only three ordinals, 1 to 3.
	/// </summary>
	public static class SysDmServerMemoryDumpsTraits
	{
		public const string FULL_NAME = "[sys].[dm_server_memory_dumps]";
		public const int ID = -588755688;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_server_memory_dumps";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// FILENAME is 1 here and 9 in the services class, giving zero-based indexes 0 and 8.
		/// </summary>
		public const int FILENAME_COLUMN_ID = 1;
		public const int CREATION_TIME_COLUMN_ID = 2;
		public const int SIZE_IN_BYTES_COLUMN_ID = 3;
	}
	/// <summary>
	/// Covers [sys].[dm_server_registry] with three ordinals. VALUE_DATA at 3 is zero-based index 2
	/// when the columns come back in this order.
	/// </summary>
	public static class SysDmServerRegistryTraits
	{
		public const string FULL_NAME = "[sys].[dm_server_registry]";
		public const int ID = -732648222;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_server_registry";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int REGISTRY_KEY_COLUMN_ID = 1;
		public const int VALUE_NAME_COLUMN_ID = 2;
		public const int VALUE_DATA_COLUMN_ID = 3;
	}
	/// <summary>
	/// Covers [sys].[dm_server_services] with 11 ordinals, running from SERVICENAME at 1 to
	/// CLUSTER_NODENAME at 11.
	/// </summary>
	public static class SysDmServerServicesTraits
	{
		public const string FULL_NAME = "[sys].[dm_server_services]";
		public const int ID = -305100784;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_server_services";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int SERVICENAME_COLUMN_ID = 1;
		/// <summary>
		/// STARTUP_TYPE and its _DESC take 2 and 3, and STATUS and its _DESC take 4 and 5. Each
		/// code column comes immediately before its description.
		/// </summary>
		public const int STARTUP_TYPE_COLUMN_ID = 2;
		public const int STARTUP_TYPE_DESC_COLUMN_ID = 3;
		public const int STATUS_COLUMN_ID = 4;
		public const int STATUS_DESC_COLUMN_ID = 5;
		public const int PROCESS_ID_COLUMN_ID = 6;
		public const int LAST_STARTUP_TIME_COLUMN_ID = 7;
		public const int SERVICE_ACCOUNT_COLUMN_ID = 8;
		public const int FILENAME_COLUMN_ID = 9;
		public const int IS_CLUSTERED_COLUMN_ID = 10;
		public const int CLUSTER_NODENAME_COLUMN_ID = 11;
	}
	/// <summary>
	/// Covers [sys].[dm_sql_referenced_entities] with 17 ordinals, from REFERENCING_MINOR_ID at 1
	/// to IS_INSERT_ALL at 17. It and the referencing entities class are the only two whose TYPE is
	/// "IF".
	/// </summary>
	public static class SysDmSqlReferencedEntitiesTraits
	{
		public const string FULL_NAME = "[sys].[dm_sql_referenced_entities]";
		public const int ID = -481970182;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_sql_referenced_entities";
		/// <summary>
		/// "IF" is the sys.objects type code for an inline table-valued function. In SQL Server
		/// such an object is queried with arguments in a FROM clause rather than selected from by
		/// name alone.
		/// </summary>
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int REFERENCING_MINOR_ID_COLUMN_ID = 1;
		public const int REFERENCED_SERVER_NAME_COLUMN_ID = 2;
		public const int REFERENCED_DATABASE_NAME_COLUMN_ID = 3;
		public const int REFERENCED_SCHEMA_NAME_COLUMN_ID = 4;
		public const int REFERENCED_ENTITY_NAME_COLUMN_ID = 5;
		public const int REFERENCED_MINOR_NAME_COLUMN_ID = 6;
		public const int REFERENCED_ID_COLUMN_ID = 7;
		public const int REFERENCED_MINOR_ID_COLUMN_ID = 8;
		public const int REFERENCED_CLASS_COLUMN_ID = 9;
		public const int REFERENCED_CLASS_DESC_COLUMN_ID = 10;
		/// <summary>
		/// IS_CALLER_DEPENDENT is 11 here and 6 in the referencing entities class. Its zero-based
		/// index is 10 in one and 5 in the other.
		/// </summary>
		public const int IS_CALLER_DEPENDENT_COLUMN_ID = 11;
		public const int IS_AMBIGUOUS_COLUMN_ID = 12;
		public const int IS_SELECTED_COLUMN_ID = 13;
		public const int IS_UPDATED_COLUMN_ID = 14;
		public const int IS_SELECT_ALL_COLUMN_ID = 15;
		public const int IS_ALL_COLUMNS_FOUND_COLUMN_ID = 16;
		public const int IS_INSERT_ALL_COLUMN_ID = 17;
	}
	/// <summary>
	/// Covers [sys].[dm_sql_referencing_entities] with six ordinals. Like the class above, it uses
	/// the "IF" type code.
	/// </summary>
	public static class SysDmSqlReferencingEntitiesTraits
	{
		public const string FULL_NAME = "[sys].[dm_sql_referencing_entities]";
		public const int ID = -686951493;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_sql_referencing_entities";
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Here the REFERENCING_ columns come first, at 1 to 5. In the referenced entities class,
		/// REFERENCING_MINOR_ID is the only such column and sits at 1, ahead of the REFERENCED_
		/// group.
		/// </summary>
		public const int REFERENCING_SCHEMA_NAME_COLUMN_ID = 1;
		public const int REFERENCING_ENTITY_NAME_COLUMN_ID = 2;
		public const int REFERENCING_ID_COLUMN_ID = 3;
		public const int REFERENCING_CLASS_COLUMN_ID = 4;
		public const int REFERENCING_CLASS_DESC_COLUMN_ID = 5;
		public const int IS_CALLER_DEPENDENT_COLUMN_ID = 6;
	}
	/// <summary>
	/// Covers [sys].[dm_tcp_listener_states] with nine ordinals, from LISTENER_ID at 1 to
	/// START_TIME at 9.
	/// </summary>
	public static class SysDmTcpListenerStatesTraits
	{
		public const string FULL_NAME = "[sys].[dm_tcp_listener_states]";
		public const int ID = -465074339;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_tcp_listener_states";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int LISTENER_ID_COLUMN_ID = 1;
		public const int IP_ADDRESS_COLUMN_ID = 2;
		public const int IS_IPV4_COLUMN_ID = 3;
		public const int PORT_COLUMN_ID = 4;
		/// <summary>
		/// TYPE_COLUMN_ID 5 is the position of a column in the view. It is separate from the class
		/// constant TYPE, which holds the object's own type code "V".
		/// </summary>
		public const int TYPE_COLUMN_ID = 5;
		public const int TYPE_DESC_COLUMN_ID = 6;
		public const int STATE_COLUMN_ID = 7;
		public const int STATE_DESC_COLUMN_ID = 8;
		public const int START_TIME_COLUMN_ID = 9;
	}
	/// <summary>
	/// Covers [sys].[dm_tran_active_snapshot_database_transactions] with nine ordinals.
	/// </summary>
	public static class SysDmTranActiveSnapshotDatabaseTransactionsTraits
	{
		public const string FULL_NAME = "[sys].[dm_tran_active_snapshot_database_transactions]";
		public const int ID = -329906142;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_tran_active_snapshot_database_transactions";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int TRANSACTION_ID_COLUMN_ID = 1;
		public const int TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 2;
		public const int COMMIT_SEQUENCE_NUM_COLUMN_ID = 3;
		/// <summary>
		/// SESSION_ID is 4 here but 1 in the session transactions class. Code reading both objects
		/// needs each class's own value.
		/// </summary>
		public const int SESSION_ID_COLUMN_ID = 4;
		public const int IS_SNAPSHOT_COLUMN_ID = 5;
		/// <summary>
		/// FIRST_SNAPSHOT_SEQUENCE_NUM is 6 here and 4 in the current transaction class.
		/// </summary>
		public const int FIRST_SNAPSHOT_SEQUENCE_NUM_COLUMN_ID = 6;
		public const int MAX_VERSION_CHAIN_TRAVERSED_COLUMN_ID = 7;
		public const int AVERAGE_VERSION_CHAIN_TRAVERSED_COLUMN_ID = 8;
		public const int ELAPSED_TIME_SECONDS_COLUMN_ID = 9;
	}
	/// <summary>
	/// Covers [sys].[dm_tran_active_transactions] with 12 ordinals. TRANSACTION_ID at 1 matches the
	/// position used by most transaction classes in this namespace.
	/// </summary>
	public static class SysDmTranActiveTransactionsTraits
	{
		public const string FULL_NAME = "[sys].[dm_tran_active_transactions]";
		public const int ID = -304925132;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_tran_active_transactions";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int TRANSACTION_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int TRANSACTION_BEGIN_TIME_COLUMN_ID = 3;
		public const int TRANSACTION_TYPE_COLUMN_ID = 4;
		public const int TRANSACTION_UOW_COLUMN_ID = 5;
		public const int TRANSACTION_STATE_COLUMN_ID = 6;
		public const int TRANSACTION_STATUS_COLUMN_ID = 7;
		/// <summary>
		/// TRANSACTION_STATUS2 is a separate column at 8, right after TRANSACTION_STATUS at 7, and
		/// not an alias of it.
		/// </summary>
		public const int TRANSACTION_STATUS2_COLUMN_ID = 8;
		public const int DTC_STATE_COLUMN_ID = 9;
		public const int DTC_STATUS_COLUMN_ID = 10;
		public const int DTC_ISOLATION_LEVEL_COLUMN_ID = 11;
		public const int FILESTREAM_TRANSACTION_ID_COLUMN_ID = 12;
	}
	/// <summary>
	/// Covers [sys].[dm_tran_commit_table] with five ordinals, 1 to 5.
	/// </summary>
	public static class SysDmTranCommitTableTraits
	{
		public const string FULL_NAME = "[sys].[dm_tran_commit_table]";
		public const int ID = -969682500;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_tran_commit_table";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int COMMIT_TS_COLUMN_ID = 1;
		public const int XDES_ID_COLUMN_ID = 2;
		public const int COMMIT_LBN_COLUMN_ID = 3;
		public const int COMMIT_CSN_COLUMN_ID = 4;
		public const int COMMIT_TIME_COLUMN_ID = 5;
	}
	/// <summary>
	/// Covers [sys].[dm_tran_current_snapshot], which has a single column. Ordinal 1 is both the
	/// first and last position, and zero-based index 0.
	/// </summary>
	public static class SysDmTranCurrentSnapshotTraits
	{
		public const string FULL_NAME = "[sys].[dm_tran_current_snapshot]";
		public const int ID = -808834573;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_tran_current_snapshot";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// TRANSACTION_SEQUENCE_NUM is 1 here but 2 in both the current transaction and active
		/// snapshot classes.
		/// </summary>
		public const int TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 1;
	}
	/// <summary>
	/// Covers [sys].[dm_tran_current_transaction] with six ordinals.
	/// </summary>
	public static class SysDmTranCurrentTransactionTraits
	{
		public const string FULL_NAME = "[sys].[dm_tran_current_transaction]";
		public const int ID = -594107644;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_tran_current_transaction";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int TRANSACTION_ID_COLUMN_ID = 1;
		public const int TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 2;
		public const int TRANSACTION_IS_SNAPSHOT_COLUMN_ID = 3;
		/// <summary>
		/// The three SEQUENCE_NUM columns after TRANSACTION_IS_SNAPSHOT take 4, 5 and 6, the last
		/// three positions.
		/// </summary>
		public const int FIRST_SNAPSHOT_SEQUENCE_NUM_COLUMN_ID = 4;
		public const int LAST_TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 5;
		public const int FIRST_USEFUL_SEQUENCE_NUM_COLUMN_ID = 6;
	}
	/// <summary>
	/// Covers [sys].[dm_tran_database_transactions] with 19 ordinals. Every column from 3 to 19
	/// carries the DATABASE_TRANSACTION_ prefix.
	/// </summary>
	public static class SysDmTranDatabaseTransactionsTraits
	{
		public const string FULL_NAME = "[sys].[dm_tran_database_transactions]";
		public const int ID = -528723827;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_tran_database_transactions";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int TRANSACTION_ID_COLUMN_ID = 1;
		public const int DATABASE_ID_COLUMN_ID = 2;
		public const int DATABASE_TRANSACTION_BEGIN_TIME_COLUMN_ID = 3;
		public const int DATABASE_TRANSACTION_TYPE_COLUMN_ID = 4;
		public const int DATABASE_TRANSACTION_STATE_COLUMN_ID = 5;
		public const int DATABASE_TRANSACTION_STATUS_COLUMN_ID = 6;
		public const int DATABASE_TRANSACTION_STATUS2_COLUMN_ID = 7;
		/// <summary>
		/// Ordinals 8 to 13 hold the record-count and log-bytes columns. The USED and RESERVED
		/// pairs repeat as 10/11 for the plain values and 12/13 for the _SYSTEM values.
		/// </summary>
		public const int DATABASE_TRANSACTION_LOG_RECORD_COUNT_COLUMN_ID = 8;
		public const int DATABASE_TRANSACTION_REPLICATE_RECORD_COUNT_COLUMN_ID = 9;
		public const int DATABASE_TRANSACTION_LOG_BYTES_USED_COLUMN_ID = 10;
		public const int DATABASE_TRANSACTION_LOG_BYTES_RESERVED_COLUMN_ID = 11;
		public const int DATABASE_TRANSACTION_LOG_BYTES_USED_SYSTEM_COLUMN_ID = 12;
		public const int DATABASE_TRANSACTION_LOG_BYTES_RESERVED_SYSTEM_COLUMN_ID = 13;
		/// <summary>
		/// The six _LSN columns take the final positions, 14 to 19. The last, NEXT_UNDO_LSN at 19,
		/// equals the column count.
		/// </summary>
		public const int DATABASE_TRANSACTION_BEGIN_LSN_COLUMN_ID = 14;
		public const int DATABASE_TRANSACTION_LAST_LSN_COLUMN_ID = 15;
		public const int DATABASE_TRANSACTION_MOST_RECENT_SAVEPOINT_LSN_COLUMN_ID = 16;
		public const int DATABASE_TRANSACTION_COMMIT_LSN_COLUMN_ID = 17;
		public const int DATABASE_TRANSACTION_LAST_ROLLBACK_LSN_COLUMN_ID = 18;
		public const int DATABASE_TRANSACTION_NEXT_UNDO_LSN_COLUMN_ID = 19;
	}
	/// <summary>
	/// Covers [sys].[dm_tran_global_recovery_transactions] with six ordinals. It starts with
	/// DATABASE_ID at 1, unlike the other global transaction classes, which start with
	/// TRANSACTION_ID.
	/// </summary>
	public static class SysDmTranGlobalRecoveryTransactionsTraits
	{
		public const string FULL_NAME = "[sys].[dm_tran_global_recovery_transactions]";
		public const int ID = -721159007;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_tran_global_recovery_transactions";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int TRANSACTION_UOW_COLUMN_ID = 2;
		/// <summary>
		/// The TRANSACTION_MANAGER_ names here differ from the enlistments class.
		/// TRANSACTION_MANAGER_RMID is 4 here and 12 there, and TRANSACTION_MANAGER_SERVER_NAME is
		/// 5 here and 9 there.
		/// </summary>
		public const int TRANSACTION_MANAGER_DBID_COLUMN_ID = 3;
		public const int TRANSACTION_MANAGER_RMID_COLUMN_ID = 4;
		public const int TRANSACTION_MANAGER_SERVER_NAME_COLUMN_ID = 5;
		public const int TRANSACTION_MANAGER_DATABASE_NAME_COLUMN_ID = 6;
	}
	/// <summary>
	/// Covers [sys].[dm_tran_global_transactions_enlistments] with 18 ordinals, from TRANSACTION_ID
	/// at 1 to DIAG_STATUS at 18.
	/// </summary>
	public static class SysDmTranGlobalTransactionsEnlistmentsTraits
	{
		public const string FULL_NAME = "[sys].[dm_tran_global_transactions_enlistments]";
		public const int ID = -290809846;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_tran_global_transactions_enlistments";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int TRANSACTION_ID_COLUMN_ID = 1;
		public const int DATABASE_ID_COLUMN_ID = 2;
		public const int ISO_LEVEL_COLUMN_ID = 3;
		public const int CAN_COMMIT_COLUMN_ID = 4;
		public const int ENLISTMENT_STATE_COLUMN_ID = 5;
		public const int RESOURCE_MANAGER_ID_COLUMN_ID = 6;
		public const int SERVER_NAME_COLUMN_ID = 7;
		/// <summary>
		/// The server and database names of the enlistment itself, at 7 and 8, come before the
		/// TRANSACTION_MANAGER_ group at 9 to 12.
		/// </summary>
		public const int DATABASE_NAME_COLUMN_ID = 8;
		public const int TRANSACTION_MANAGER_SERVER_NAME_COLUMN_ID = 9;
		public const int TRANSACTION_MANAGER_DATABASE_NAME_COLUMN_ID = 10;
		public const int TRANSACTION_MANAGER_DATABASE_ID_COLUMN_ID = 11;
		public const int TRANSACTION_MANAGER_RMID_COLUMN_ID = 12;
		public const int PREPARE_LSN_COLUMN_ID = 13;
		public const int OLDEST_ACTIVE_LSN_COLUMN_ID = 14;
		public const int PREPARE_ELAPSED_TIME_COLUMN_ID = 15;
		public const int OBJECT_REF_COUNT_COLUMN_ID = 16;
		public const int TRANSACTION_TIMEOUT_COLUMN_ID = 17;
		public const int DIAG_STATUS_COLUMN_ID = 18;
	}
	/// <summary>
	/// Covers [sys].[dm_tran_global_transactions_log] with six ordinals.
	/// </summary>
	public static class SysDmTranGlobalTransactionsLogTraits
	{
		public const string FULL_NAME = "[sys].[dm_tran_global_transactions_log]";
		public const int ID = -766196453;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_tran_global_transactions_log";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int TRANSACTION_ID_COLUMN_ID = 1;
		public const int TIME_UTC_COLUMN_ID = 2;
		public const int DROPPED_COLUMN_ID = 3;
		/// <summary>
		/// RESOURCE_MANAGER_ID is 4 here and in the global transactions class, but 6 in the
		/// enlistments class.
		/// </summary>
		public const int RESOURCE_MANAGER_ID_COLUMN_ID = 4;
		public const int RESOURCE_MANAGER_PREPARE_LSN_COLUMN_ID = 5;
		public const int RESOURCE_MANAGER_ACK_RECEIVED_COLUMN_ID = 6;
	}
	/// <summary>
	/// Covers [sys].[dm_tran_global_transactions] with 16 ordinals.
	/// </summary>
	public static class SysDmTranGlobalTransactionsTraits
	{
		public const string FULL_NAME = "[sys].[dm_tran_global_transactions]";
		public const int ID = -25821478;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_tran_global_transactions";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int TRANSACTION_ID_COLUMN_ID = 1;
		public const int DATABASE_ID_COLUMN_ID = 2;
		public const int TRANSACTION_STATE_COLUMN_ID = 3;
		public const int RESOURCE_MANAGER_ID_COLUMN_ID = 4;
		public const int RESOURCE_MANAGER_SERVER_COLUMN_ID = 5;
		public const int RESOURCE_MANAGER_DATABASE_COLUMN_ID = 6;
		public const int RESOURCE_MANAGER_DBID_COLUMN_ID = 7;
		public const int RESOURCE_MANAGER_STATE_COLUMN_ID = 8;
		public const int RESOURCE_PREPARE_LSN_COLUMN_ID = 9;
		/// <summary>
		/// The phase timings come in pairs, RESOURCE_ at 10 and 11 and TRANSACTION_ at 12 and 13.
		/// Each phase-2 ordinal is its phase-1 ordinal plus 1.
		/// </summary>
		public const int RESOURCE_PHASE_1_TIME_COLUMN_ID = 10;
		public const int RESOURCE_PHASE_2_TIME_COLUMN_ID = 11;
		public const int TRANSACTION_PHASE_1_TIME_COLUMN_ID = 12;
		public const int TRANSACTION_PHASE_2_TIME_COLUMN_ID = 13;
		public const int TRANSACTION_TOTAL_TIME_COLUMN_ID = 14;
		/// <summary>
		/// The two diagnostic-status columns close the sequence at 15 and 16, so 16 is the column
		/// count.
		/// </summary>
		public const int TRANSACTION_DIAG_STATUS_COLUMN_ID = 15;
		public const int RESOURCE_MANAGER_DIAG_STATUS_COLUMN_ID = 16;
	}
	/// <summary>
	/// Covers [sys].[dm_tran_locks] with 19 ordinals. RESOURCE_ columns take 1 to 6 and REQUEST_
	/// columns take 7 to 18.
	/// </summary>
	public static class SysDmTranLocksTraits
	{
		public const string FULL_NAME = "[sys].[dm_tran_locks]";
		public const int ID = -214867882;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_tran_locks";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int RESOURCE_TYPE_COLUMN_ID = 1;
		public const int RESOURCE_SUBTYPE_COLUMN_ID = 2;
		public const int RESOURCE_DATABASE_ID_COLUMN_ID = 3;
		public const int RESOURCE_DESCRIPTION_COLUMN_ID = 4;
		public const int RESOURCE_ASSOCIATED_ENTITY_ID_COLUMN_ID = 5;
		public const int RESOURCE_LOCK_PARTITION_COLUMN_ID = 6;
		public const int REQUEST_MODE_COLUMN_ID = 7;
		public const int REQUEST_TYPE_COLUMN_ID = 8;
		public const int REQUEST_STATUS_COLUMN_ID = 9;
		public const int REQUEST_REFERENCE_COUNT_COLUMN_ID = 10;
		public const int REQUEST_LIFETIME_COLUMN_ID = 11;
		public const int REQUEST_SESSION_ID_COLUMN_ID = 12;
		public const int REQUEST_EXEC_CONTEXT_ID_COLUMN_ID = 13;
		/// <summary>
		/// REQUEST_REQUEST_ID at 14 is a separate column from REQUEST_ID-like names elsewhere. It
		/// belongs to this class's REQUEST_ group only.
		/// </summary>
		public const int REQUEST_REQUEST_ID_COLUMN_ID = 14;
		public const int REQUEST_OWNER_TYPE_COLUMN_ID = 15;
		public const int REQUEST_OWNER_ID_COLUMN_ID = 16;
		public const int REQUEST_OWNER_GUID_COLUMN_ID = 17;
		public const int REQUEST_OWNER_LOCKSPACE_ID_COLUMN_ID = 18;
		/// <summary>
		/// LOCK_OWNER_ADDRESS at 19 is the last ordinal and equals the column count.
		/// </summary>
		public const int LOCK_OWNER_ADDRESS_COLUMN_ID = 19;
	}
	/// <summary>
	/// Covers [sys].[dm_tran_session_transactions] with nine ordinals. SESSION_ID comes first and
	/// TRANSACTION_ID second, the reverse of the other transaction classes, where TRANSACTION_ID is
	/// 1.
	/// </summary>
	public static class SysDmTranSessionTransactionsTraits
	{
		public const string FULL_NAME = "[sys].[dm_tran_session_transactions]";
		public const int ID = -258663724;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_tran_session_transactions";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int SESSION_ID_COLUMN_ID = 1;
		/// <summary>
		/// TRANSACTION_ID at 2 means zero-based index 1 here, against index 0 in the active,
		/// current and database transaction classes.
		/// </summary>
		public const int TRANSACTION_ID_COLUMN_ID = 2;
		public const int TRANSACTION_DESCRIPTOR_COLUMN_ID = 3;
		public const int ENLIST_COUNT_COLUMN_ID = 4;
		public const int IS_USER_TRANSACTION_COLUMN_ID = 5;
		public const int IS_LOCAL_COLUMN_ID = 6;
		public const int IS_ENLISTED_COLUMN_ID = 7;
		public const int IS_BOUND_COLUMN_ID = 8;
		public const int OPEN_TRANSACTION_COUNT_COLUMN_ID = 9;
	}
	/// <summary>
	/// Covers [sys].[dm_tran_top_version_generators] with three ordinals, 1 to 3. It is the last
	/// class in the namespace.
	/// </summary>
	public static class SysDmTranTopVersionGeneratorsTraits
	{
		public const string FULL_NAME = "[sys].[dm_tran_top_version_generators]";
		public const int ID = -905518681;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_tran_top_version_generators";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int ROWSET_ID_COLUMN_ID = 2;
		public const int AGGREGATED_RECORD_LENGTH_IN_BYTES_COLUMN_ID = 3;
	}
}

/*
 * Gives code fixed metadata for a set of SQL Server 2016 system views and one function, each
 * described by its own static class of constants. Every class has the same shape: a bracket-quoted
 * full name, a negative integer ID, the schema and bare name, a type code, four boolean flags, and
 * one constant per column giving its one-based position. Nothing here runs or holds state. Callers
 * read the constants directly, so there is no required order of use.
 */
namespace SelsaRen.Common.SqlServer2016
{
	/// <summary>
	/// Metadata for a view with seven columns, numbered 1 to 7 with no gaps. Each later class
	/// follows the same layout, so a change to the shared layout has to be repeated in every class
	/// to keep them alike.
	/// </summary>
	public static class SysDmOsVirtualAddressDumpTraits
	{
		/// <summary>
		/// FULL_NAME is always "[sys].[" + NAME + "]", so it equals the bracketed SCHEMA and NAME
		/// joined by a dot. Editing one of the three without the others makes them disagree. No
		/// code here ties them together.
		/// </summary>
		public const string FULL_NAME = @"[sys].[dm_os_virtual_address_dump]";
		/// <summary>
		/// Because this is a C# const, the value is copied into every calling assembly at compile
		/// time. Changing it here has no effect on already-built callers until they are recompiled.
		/// The IDs in this file are all different from one another.
		/// </summary>
		public const int ID = -459990558;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_virtual_address_dump";
		/// <summary>
		/// "V" and "IF" are SQL Server's sys.objects type codes for a view and an inline
		/// table-valued function. Every class here uses one of these two codes.
		/// </summary>
		public const string TYPE = @"V";
		/// <summary>
		/// All four flags are false in every class in this file, so none of these objects is marked
		/// as a system table, table, fake table or table function.
		/// </summary>
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Column constants give the one-based position of each column in the object. If they are
		/// used with a zero-based reader ordinal, subtract one: REGION_STATE_COLUMN_ID 5 would be
		/// ordinal 4.
		/// </summary>
		public const int REGION_BASE_ADDRESS_COLUMN_ID = 1;
		public const int REGION_ALLOCATION_BASE_ADDRESS_COLUMN_ID = 2;
		public const int REGION_ALLOCATION_PROTECTION_COLUMN_ID = 3;
		public const int REGION_SIZE_IN_BYTES_COLUMN_ID = 4;
		public const int REGION_STATE_COLUMN_ID = 5;
		public const int REGION_CURRENT_PROTECTION_COLUMN_ID = 6;
		public const int REGION_TYPE_COLUMN_ID = 7;
	}
	/// <summary>
	/// The only object here typed "IF". It has thirteen columns, 1 to 13. An inline table-valued
	/// function is queried with an argument list after its name. FULL_NAME alone therefore names
	/// the object but is not by itself a complete FROM source.
	/// </summary>
	public static class SysDmOsVolumeStatsTraits
	{
		public const string FULL_NAME = @"[sys].[dm_os_volume_stats]";
		public const int ID = -638989397;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_volume_stats";
		public const string TYPE = @"IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Column positions are local to each object. DATABASE_ID is column 1 here but column 2 in
		/// SysDmQnSubscriptionsTraits, so a constant from one class must never be used against
		/// another object.
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int FILE_ID_COLUMN_ID = 2;
		public const int VOLUME_MOUNT_POINT_COLUMN_ID = 3;
		public const int VOLUME_ID_COLUMN_ID = 4;
		public const int LOGICAL_VOLUME_NAME_COLUMN_ID = 5;
		public const int FILE_SYSTEM_TYPE_COLUMN_ID = 6;
		public const int TOTAL_BYTES_COLUMN_ID = 7;
		public const int AVAILABLE_BYTES_COLUMN_ID = 8;
		public const int SUPPORTS_COMPRESSION_COLUMN_ID = 9;
		public const int SUPPORTS_ALTERNATE_STREAMS_COLUMN_ID = 10;
		public const int SUPPORTS_SPARSE_FILES_COLUMN_ID = 11;
		public const int IS_READ_ONLY_COLUMN_ID = 12;
		public const int IS_COMPRESSED_COLUMN_ID = 13;
	}
	/// <summary>
	/// Five columns, 1 to 5, one row shape per wait type.
	/// </summary>
	public static class SysDmOsWaitStatsTraits
	{
		public const string FULL_NAME = @"[sys].[dm_os_wait_stats]";
		public const int ID = -783733354;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_wait_stats";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// WAIT_TYPE sits at position 1 here but at position 5 in SysDmOsWaitingTasksTraits. Code
		/// that reads both objects needs the constant from the matching class.
		/// </summary>
		public const int WAIT_TYPE_COLUMN_ID = 1;
		public const int WAITING_TASKS_COUNT_COLUMN_ID = 2;
		public const int WAIT_TIME_MS_COLUMN_ID = 3;
		public const int MAX_WAIT_TIME_MS_COLUMN_ID = 4;
		public const int SIGNAL_WAIT_TIME_MS_COLUMN_ID = 5;
	}
	/// <summary>
	/// Ten columns, 1 to 10, including a set of BLOCKING_* columns at 7 to 9 placed between the
	/// resource columns at 6 and 10.
	/// </summary>
	public static class SysDmOsWaitingTasksTraits
	{
		public const string FULL_NAME = @"[sys].[dm_os_waiting_tasks]";
		public const int ID = -841805201;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_waiting_tasks";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int WAITING_TASK_ADDRESS_COLUMN_ID = 1;
		public const int SESSION_ID_COLUMN_ID = 2;
		public const int EXEC_CONTEXT_ID_COLUMN_ID = 3;
		public const int WAIT_DURATION_MS_COLUMN_ID = 4;
		/// <summary>
		/// Position 5 here, unlike position 1 for the same column name in SysDmOsWaitStatsTraits.
		/// </summary>
		public const int WAIT_TYPE_COLUMN_ID = 5;
		public const int RESOURCE_ADDRESS_COLUMN_ID = 6;
		public const int BLOCKING_TASK_ADDRESS_COLUMN_ID = 7;
		public const int BLOCKING_SESSION_ID_COLUMN_ID = 8;
		public const int BLOCKING_EXEC_CONTEXT_ID_COLUMN_ID = 9;
		public const int RESOURCE_DESCRIPTION_COLUMN_ID = 10;
	}
	/// <summary>
	/// The smallest column set among the views apart from the three-column ones: four columns, 1 to
	/// 4.
	/// </summary>
	public static class SysDmOsWindowsInfoTraits
	{
		public const string FULL_NAME = @"[sys].[dm_os_windows_info]";
		public const int ID = -39745214;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_windows_info";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int WINDOWS_RELEASE_COLUMN_ID = 1;
		public const int WINDOWS_SERVICE_PACK_LEVEL_COLUMN_ID = 2;
		public const int WINDOWS_SKU_COLUMN_ID = 3;
		public const int OS_LANGUAGE_VERSION_COLUMN_ID = 4;
	}
	/// <summary>
	/// Seventeen columns, 1 to 17, and every column constant name ends in ADDRESS_COLUMN_ID.
	/// </summary>
	public static class SysDmOsWorkerLocalStorageTraits
	{
		public const string FULL_NAME = @"[sys].[dm_os_worker_local_storage]";
		public const int ID = -362649280;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_worker_local_storage";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// WORKER_ADDRESS is column 1 both here and in SysDmOsWorkersTraits. That match holds only
		/// for this one name; the two objects otherwise have different layouts.
		/// </summary>
		public const int WORKER_ADDRESS_COLUMN_ID = 1;
		public const int COMP_EXEC_CTXT_ADDRESS_COLUMN_ID = 2;
		public const int EC_ADDRESS_COLUMN_ID = 3;
		public const int BROKER_ADDRESS_COLUMN_ID = 4;
		public const int TASK_PROXY_ADDRESS_COLUMN_ID = 5;
		public const int MSQLXACT_ADDRESS_COLUMN_ID = 6;
		public const int SQL_PROF_ADDRESS_COLUMN_ID = 7;
		public const int STACK_CHECKER_ADDRESS_COLUMN_ID = 8;
		public const int HOST_TASK_ADDRESS_COLUMN_ID = 9;
		public const int SNI_ERROR_ADDRESS_COLUMN_ID = 10;
		public const int QUERYSCAN_ADDRESS_COLUMN_ID = 11;
		public const int DIAG_ADDRESS_COLUMN_ID = 12;
		public const int QUERY_DRIVER_ADDRESS_COLUMN_ID = 13;
		public const int FEDERATEDXACT_ADDRESS_COLUMN_ID = 14;
		public const int FILESTREAM_ADDRESS_COLUMN_ID = 15;
		public const int QE_CC_ADDRESS_COLUMN_ID = 16;
		public const int XTP_ADDRESS_COLUMN_ID = 17;
	}
	/// <summary>
	/// Thirty-seven columns, 1 to 37, the third largest set in this file after
	/// SysDmReplSchemasTraits and SysDmReplTraninfoTraits.
	/// </summary>
	public static class SysDmOsWorkersTraits
	{
		public const string FULL_NAME = @"[sys].[dm_os_workers]";
		public const int ID = -151215274;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_workers";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int WORKER_ADDRESS_COLUMN_ID = 1;
		public const int STATUS_COLUMN_ID = 2;
		public const int IS_PREEMPTIVE_COLUMN_ID = 3;
		public const int IS_FIBER_COLUMN_ID = 4;
		public const int IS_SICK_COLUMN_ID = 5;
		public const int IS_IN_CC_EXCEPTION_COLUMN_ID = 6;
		public const int IS_FATAL_EXCEPTION_COLUMN_ID = 7;
		public const int IS_INSIDE_CATCH_COLUMN_ID = 8;
		public const int IS_IN_POLLING_IO_COMPLETION_ROUTINE_COLUMN_ID = 9;
		public const int CONTEXT_SWITCH_COUNT_COLUMN_ID = 10;
		public const int PENDING_IO_COUNT_COLUMN_ID = 11;
		public const int PENDING_IO_BYTE_COUNT_COLUMN_ID = 12;
		public const int PENDING_IO_BYTE_AVERAGE_COLUMN_ID = 13;
		public const int WAIT_STARTED_MS_TICKS_COLUMN_ID = 14;
		public const int WAIT_RESUMED_MS_TICKS_COLUMN_ID = 15;
		public const int TASK_BOUND_MS_TICKS_COLUMN_ID = 16;
		public const int WORKER_CREATED_MS_TICKS_COLUMN_ID = 17;
		public const int EXCEPTION_NUM_COLUMN_ID = 18;
		public const int EXCEPTION_SEVERITY_COLUMN_ID = 19;
		public const int EXCEPTION_ADDRESS_COLUMN_ID = 20;
		public const int AFFINITY_COLUMN_ID = 21;
		public const int STATE_COLUMN_ID = 22;
		public const int START_QUANTUM_COLUMN_ID = 23;
		public const int END_QUANTUM_COLUMN_ID = 24;
		public const int LAST_WAIT_TYPE_COLUMN_ID = 25;
		public const int RETURN_CODE_COLUMN_ID = 26;
		public const int QUANTUM_USED_COLUMN_ID = 27;
		public const int MAX_QUANTUM_COLUMN_ID = 28;
		public const int BOOST_COUNT_COLUMN_ID = 29;
		public const int TASKS_PROCESSED_COUNT_COLUMN_ID = 30;
		public const int FIBER_ADDRESS_COLUMN_ID = 31;
		public const int TASK_ADDRESS_COLUMN_ID = 32;
		public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 33;
		public const int THREAD_ADDRESS_COLUMN_ID = 34;
		public const int SIGNAL_WORKER_ADDRESS_COLUMN_ID = 35;
		public const int SCHEDULER_ADDRESS_COLUMN_ID = 36;
		/// <summary>
		/// PROCESSOR_GROUP is the last column here at 37, but column 2 in both resource pool
		/// affinity classes.
		/// </summary>
		public const int PROCESSOR_GROUP_COLUMN_ID = 37;
	}
	/// <summary>
	/// Seven columns, 1 to 7. The names ID and ID_COLUMN_ID live side by side in this class.
	/// </summary>
	public static class SysDmQnSubscriptionsTraits
	{
		public const string FULL_NAME = @"[sys].[dm_qn_subscriptions]";
		public const int ID = -948333171;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_qn_subscriptions";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// ID_COLUMN_ID is a column position with value 1. It is unrelated to the class-level ID
		/// constant above; mixing the two would pass a large negative number where a position is
		/// expected.
		/// </summary>
		public const int ID_COLUMN_ID = 1;
		public const int DATABASE_ID_COLUMN_ID = 2;
		public const int SID_COLUMN_ID = 3;
		public const int OBJECT_ID_COLUMN_ID = 4;
		public const int CREATED_COLUMN_ID = 5;
		public const int TIMEOUT_COLUMN_ID = 6;
		public const int STATUS_COLUMN_ID = 7;
	}
	/// <summary>
	/// Thirty-two columns, 1 to 32. Several names are shared with the other replication classes but
	/// at different positions.
	/// </summary>
	public static class SysDmReplArticlesTraits
	{
		public const string FULL_NAME = @"[sys].[dm_repl_articles]";
		public const int ID = -618821265;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_repl_articles";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// ARTCACHE_SCHEMA_ADDRESS is column 3 here and column 1 in SysDmReplSchemasTraits.
		/// ARTCACHE_TABLE_ADDRESS is column 2 here and column 11 in SysDmReplTraninfoTraits. Joins
		/// between these objects need the constant from each matching class.
		/// </summary>
		public const int ARTCACHE_DB_ADDRESS_COLUMN_ID = 1;
		public const int ARTCACHE_TABLE_ADDRESS_COLUMN_ID = 2;
		public const int ARTCACHE_SCHEMA_ADDRESS_COLUMN_ID = 3;
		public const int ARTCACHE_ARTICLE_ADDRESS_COLUMN_ID = 4;
		public const int ARTID_COLUMN_ID = 5;
		public const int ARTFILTER_COLUMN_ID = 6;
		public const int ARTOBJID_COLUMN_ID = 7;
		public const int ARTPUBID_COLUMN_ID = 8;
		public const int ARTSTATUS_COLUMN_ID = 9;
		public const int ARTTYPE_COLUMN_ID = 10;
		public const int WSZARTDESTTABLE_COLUMN_ID = 11;
		public const int WSZARTDESTTABLEOWNER_COLUMN_ID = 12;
		public const int WSZARTINSCMD_COLUMN_ID = 13;
		public const int CMDTYPEINS_COLUMN_ID = 14;
		public const int WSZARTDELCMD_COLUMN_ID = 15;
		public const int CMDTYPEDEL_COLUMN_ID = 16;
		public const int WSZARTUPDCMD_COLUMN_ID = 17;
		public const int CMDTYPEUPD_COLUMN_ID = 18;
		public const int WSZARTPARTIALUPDCMD_COLUMN_ID = 19;
		public const int CMDTYPEPARTIALUPD_COLUMN_ID = 20;
		public const int NUMCOL_COLUMN_ID = 21;
		public const int ARTCMDTYPE_COLUMN_ID = 22;
		public const int ARTGENINSCMD_COLUMN_ID = 23;
		public const int ARTGENDELCMD_COLUMN_ID = 24;
		public const int ARTGENUPDCMD_COLUMN_ID = 25;
		public const int ARTPARTIALUPDCMD_COLUMN_ID = 26;
		public const int ARTUPDTXTCMD_COLUMN_ID = 27;
		public const int ARTGENINS2CMD_COLUMN_ID = 28;
		public const int ARTGENDEL2CMD_COLUMN_ID = 29;
		public const int FINRECONCILE_COLUMN_ID = 30;
		public const int FPUBALLOWUPDATE_COLUMN_ID = 31;
		public const int INTPUBLICATIONOPTIONS_COLUMN_ID = 32;
	}
	/// <summary>
	/// The largest class here, with forty-six columns, 1 to 46. Columns 1 to 12 carry no prefix,
	/// RE_* names occupy 13 to 30, and SE_* names occupy 31 to 46.
	/// </summary>
	public static class SysDmReplSchemasTraits
	{
		public const string FULL_NAME = @"[sys].[dm_repl_schemas]";
		public const int ID = -508495221;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_repl_schemas";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int ARTCACHE_SCHEMA_ADDRESS_COLUMN_ID = 1;
		public const int TABID_COLUMN_ID = 2;
		public const int INDEXID_COLUMN_ID = 3;
		public const int IDSCH_COLUMN_ID = 4;
		public const int TABSCHEMA_COLUMN_ID = 5;
		public const int CCTABSCHEMA_COLUMN_ID = 6;
		public const int TABNAME_COLUMN_ID = 7;
		public const int CCTABNAME_COLUMN_ID = 8;
		public const int ROWSETID_DELETE_COLUMN_ID = 9;
		public const int ROWSETID_INSERT_COLUMN_ID = 10;
		public const int NUM_PK_COLS_COLUMN_ID = 11;
		public const int PCITEE_COLUMN_ID = 12;
		public const int RE_NUMTEXTCOLS_COLUMN_ID = 13;
		/// <summary>
		/// RE_* and SE_* share several suffixes, such as SCHEMA_LSN_BEGIN at 14 and 32 and MAXLEN
		/// at 21 and 36. Picking the wrong prefix still compiles but addresses a different column.
		/// </summary>
		public const int RE_SCHEMA_LSN_BEGIN_COLUMN_ID = 14;
		public const int RE_SCHEMA_LSN_END_COLUMN_ID = 15;
		public const int RE_NUMCOLS_COLUMN_ID = 16;
		public const int RE_COLID_COLUMN_ID = 17;
		public const int RE_AWCNAME_COLUMN_ID = 18;
		public const int RE_CCNAME_COLUMN_ID = 19;
		public const int RE_COLATTR_COLUMN_ID = 20;
		public const int RE_MAXLEN_COLUMN_ID = 21;
		public const int RE_PREC_COLUMN_ID = 22;
		public const int RE_SCALE_COLUMN_ID = 23;
		public const int RE_COLLATID_COLUMN_ID = 24;
		public const int RE_XVTYPE_COLUMN_ID = 25;
		public const int RE_OFFSET_COLUMN_ID = 26;
		public const int RE_BITPOS_COLUMN_ID = 27;
		public const int RE_FNULLABLE_COLUMN_ID = 28;
		public const int RE_FANSITRIM_COLUMN_ID = 29;
		public const int RE_COMPUTED_COLUMN_ID = 30;
		/// <summary>
		/// The SE_* group starts here at 31. It has one extra column at its end,
		/// SE_NULLBITINLEAFROWS at 46, that the RE_* group lacks.
		/// </summary>
		public const int SE_ROWSETID_COLUMN_ID = 31;
		public const int SE_SCHEMA_LSN_BEGIN_COLUMN_ID = 32;
		public const int SE_SCHEMA_LSN_END_COLUMN_ID = 33;
		public const int SE_NUMCOLS_COLUMN_ID = 34;
		public const int SE_COLID_COLUMN_ID = 35;
		public const int SE_MAXLEN_COLUMN_ID = 36;
		public const int SE_PREC_COLUMN_ID = 37;
		public const int SE_SCALE_COLUMN_ID = 38;
		public const int SE_COLLATID_COLUMN_ID = 39;
		public const int SE_XVTYPE_COLUMN_ID = 40;
		public const int SE_OFFSET_COLUMN_ID = 41;
		public const int SE_BITPOS_COLUMN_ID = 42;
		public const int SE_FNULLABLE_COLUMN_ID = 43;
		public const int SE_FANSITRIM_COLUMN_ID = 44;
		public const int SE_COMPUTED_COLUMN_ID = 45;
		public const int SE_NULLBITINLEAFROWS_COLUMN_ID = 46;
	}
	/// <summary>
	/// Six columns, 1 to 6.
	/// </summary>
	public static class SysDmReplTranhashTraits
	{
		public const string FULL_NAME = @"[sys].[dm_repl_tranhash]";
		public const int ID = -958234993;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_repl_tranhash";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int BUCKETS_COLUMN_ID = 1;
		public const int HASHED_TRANS_COLUMN_ID = 2;
		public const int COMPLETED_TRANS_COLUMN_ID = 3;
		public const int COMPENSATED_TRANS_COLUMN_ID = 4;
		public const int FIRST_BEGIN_LSN_COLUMN_ID = 5;
		public const int LAST_COMMIT_LSN_COLUMN_ID = 6;
	}
	/// <summary>
	/// Thirty-four columns, 1 to 34. SESSION_ID is column 31 here, not column 2 as in
	/// SysDmOsWaitingTasksTraits.
	/// </summary>
	public static class SysDmReplTraninfoTraits
	{
		public const string FULL_NAME = @"[sys].[dm_repl_traninfo]";
		public const int ID = -188220393;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_repl_traninfo";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int FP2P_PUB_EXISTS_COLUMN_ID = 1;
		public const int DB_VER_COLUMN_ID = 2;
		public const int COMP_RANGE_ADDRESS_COLUMN_ID = 3;
		public const int TEXTINFO_ADDRESS_COLUMN_ID = 4;
		public const int FSINFO_ADDRESS_COLUMN_ID = 5;
		public const int BEGIN_LSN_COLUMN_ID = 6;
		public const int COMMIT_LSN_COLUMN_ID = 7;
		public const int DBID_COLUMN_ID = 8;
		public const int ROWS_COLUMN_ID = 9;
		public const int XDESID_COLUMN_ID = 10;
		public const int ARTCACHE_TABLE_ADDRESS_COLUMN_ID = 11;
		public const int SERVER_COLUMN_ID = 12;
		public const int SERVER_LEN_IN_BYTES_COLUMN_ID = 13;
		public const int DATABASE_COLUMN_ID = 14;
		public const int DB_LEN_IN_BYTES_COLUMN_ID = 15;
		public const int ORIGINATOR_COLUMN_ID = 16;
		public const int ORIGINATOR_LEN_IN_BYTES_COLUMN_ID = 17;
		public const int ORIG_DB_COLUMN_ID = 18;
		public const int ORIG_DB_LEN_IN_BYTES_COLUMN_ID = 19;
		public const int CMDS_IN_TRAN_COLUMN_ID = 20;
		public const int IS_BOUNDEDUPDATE_SINGLETON_COLUMN_ID = 21;
		public const int BEGIN_UPDATE_LSN_COLUMN_ID = 22;
		public const int DELETE_LSN_COLUMN_ID = 23;
		public const int LAST_END_LSN_COLUMN_ID = 24;
		public const int FCOMPLETE_COLUMN_ID = 25;
		public const int FCOMPENSATED_COLUMN_ID = 26;
		public const int FPROCESSINGTEXT_COLUMN_ID = 27;
		public const int MAX_CMDS_IN_TRAN_COLUMN_ID = 28;
		public const int BEGIN_TIME_COLUMN_ID = 29;
		public const int COMMIT_TIME_COLUMN_ID = 30;
		public const int SESSION_ID_COLUMN_ID = 31;
		public const int SESSION_PHASE_COLUMN_ID = 32;
		public const int IS_KNOWN_CDC_TRAN_COLUMN_ID = 33;
		public const int ERROR_COUNT_COLUMN_ID = 34;
	}
	/// <summary>
	/// Three columns, 1 to 3.
	/// </summary>
	public static class SysDmResourceGovernorConfigurationTraits
	{
		public const string FULL_NAME = @"[sys].[dm_resource_governor_configuration]";
		public const int ID = -422060983;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_resource_governor_configuration";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int CLASSIFIER_FUNCTION_ID_COLUMN_ID = 1;
		public const int IS_RECONFIGURATION_PENDING_COLUMN_ID = 2;
		public const int MAX_OUTSTANDING_IO_PER_VOLUME_COLUMN_ID = 3;
	}
	/// <summary>
	/// Three columns, 1 to 3, with the same layout as
	/// SysDmResourceGovernorResourcePoolAffinityTraits except for the names of columns 1 and 3.
	/// </summary>
	public static class SysDmResourceGovernorExternalResourcePoolAffinityTraits
	{
		public const string FULL_NAME = @"[sys].[dm_resource_governor_external_resource_pool_affinity]";
		public const int ID = -812293857;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_resource_governor_external_resource_pool_affinity";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int EXTERNAL_POOL_ID_COLUMN_ID = 1;
		public const int PROCESSOR_GROUP_COLUMN_ID = 2;
		public const int CPU_MASK_COLUMN_ID = 3;
	}
	/// <summary>
	/// Thirteen columns, 1 to 13. EXTERNAL_POOL_ID is column 1, as in the external pool affinity
	/// class, so both objects share that position.
	/// </summary>
	public static class SysDmResourceGovernorExternalResourcePoolsTraits
	{
		public const string FULL_NAME = @"[sys].[dm_resource_governor_external_resource_pools]";
		public const int ID = -499566554;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_resource_governor_external_resource_pools";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int EXTERNAL_POOL_ID_COLUMN_ID = 1;
		/// <summary>
		/// A column position of 2, separate from the NAME string constant; the two must not be
		/// swapped.
		/// </summary>
		public const int NAME_COLUMN_ID = 2;
		public const int POOL_VERSION_COLUMN_ID = 3;
		public const int MAX_CPU_PERCENT_COLUMN_ID = 4;
		public const int MAX_PROCESSES_COLUMN_ID = 5;
		public const int MAX_MEMORY_PERCENT_COLUMN_ID = 6;
		public const int STATISTICS_START_TIME_COLUMN_ID = 7;
		public const int PEAK_MEMORY_KB_COLUMN_ID = 8;
		public const int WRITE_IO_COUNT_COLUMN_ID = 9;
		public const int READ_IO_COUNT_COLUMN_ID = 10;
		public const int TOTAL_CPU_KERNEL_MS_COLUMN_ID = 11;
		public const int TOTAL_CPU_USER_MS_COLUMN_ID = 12;
		public const int ACTIVE_PROCESSES_COUNT_COLUMN_ID = 13;
	}
	/// <summary>
	/// Three columns, 1 to 3. POOL_ID is column 1 here and in
	/// SysDmResourceGovernorResourcePoolVolumesTraits.
	/// </summary>
	public static class SysDmResourceGovernorResourcePoolAffinityTraits
	{
		public const string FULL_NAME = @"[sys].[dm_resource_governor_resource_pool_affinity]";
		public const int ID = -224699861;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_resource_governor_resource_pool_affinity";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int POOL_ID_COLUMN_ID = 1;
		public const int PROCESSOR_GROUP_COLUMN_ID = 2;
		public const int SCHEDULER_MASK_COLUMN_ID = 3;
	}
	/// <summary>
	/// Twenty-one columns, 1 to 21. The read counters run from 3 to 9 and the write counters from
	/// 10 to 16 in the same order, so each write column is its read partner plus 7. For example,
	/// READ_BYTES_TOTAL 7 pairs with WRITE_BYTES_TOTAL 14.
	/// </summary>
	public static class SysDmResourceGovernorResourcePoolVolumesTraits
	{
		public const string FULL_NAME = @"[sys].[dm_resource_governor_resource_pool_volumes]";
		public const int ID = -1067705889;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_resource_governor_resource_pool_volumes";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int POOL_ID_COLUMN_ID = 1;
		public const int VOLUME_NAME_COLUMN_ID = 2;
		public const int READ_IO_QUEUED_TOTAL_COLUMN_ID = 3;
		public const int READ_IO_ISSUED_TOTAL_COLUMN_ID = 4;
		public const int READ_IO_COMPLETED_TOTAL_COLUMN_ID = 5;
		public const int READ_IO_THROTTLED_TOTAL_COLUMN_ID = 6;
		public const int READ_BYTES_TOTAL_COLUMN_ID = 7;
		public const int READ_IO_STALL_TOTAL_MS_COLUMN_ID = 8;
		public const int READ_IO_STALL_QUEUED_MS_COLUMN_ID = 9;
		public const int WRITE_IO_QUEUED_TOTAL_COLUMN_ID = 10;
		public const int WRITE_IO_ISSUED_TOTAL_COLUMN_ID = 11;
		public const int WRITE_IO_COMPLETED_TOTAL_COLUMN_ID = 12;
		public const int WRITE_IO_THROTTLED_TOTAL_COLUMN_ID = 13;
		public const int WRITE_BYTES_TOTAL_COLUMN_ID = 14;
		public const int WRITE_IO_STALL_TOTAL_MS_COLUMN_ID = 15;
		public const int WRITE_IO_STALL_QUEUED_MS_COLUMN_ID = 16;
		/// <summary>
		/// Columns 17 to 21 follow the paired read and write groups and have no read or write
		/// counterpart.
		/// </summary>
		public const int IO_ISSUE_VIOLATIONS_TOTAL_COLUMN_ID = 17;
		public const int IO_ISSUE_DELAY_TOTAL_MS_COLUMN_ID = 18;
		public const int IO_ISSUE_AHEAD_TOTAL_MS_COLUMN_ID = 19;
		public const int RESERVED_IO_LIMITED_BY_VOLUME_TOTAL_COLUMN_ID = 20;
		public const int IO_ISSUE_DELAY_NON_THROTTLED_TOTAL_MS_COLUMN_ID = 21;
	}
}

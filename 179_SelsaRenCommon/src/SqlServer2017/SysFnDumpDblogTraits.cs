namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Contains metadata describing the shape of <see cref="System.Data.IDataReader"/> records returned from executing the system table-valued function <c>dump_dblog</c>.
	/// </summary>
	public static class SysFnDumpDblogTraits
	{
		/// <summary>
		/// The T-SQL name of the system table-valued function.
		/// </summary>
		public const string FULL_NAME = "[sys].[fn_dump_dblog]";
		/// <summary />
		public const int ID = -1024577103;
		/// <summary />
		public const string SCHEMA = "sys";
		/// <summary />
		public const string NAME = "fn_dump_dblog";
		/// <summary />
		public const string TYPE = "IF";
		/// <summary />
		public const bool IS_SYSTEM_TABLE = false;
		/// <summary />
		public const bool IS_TABLE = false;
		/// <summary />
		public const bool IS_FAKE_TABLE = false;
		/// <summary />
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary />
		public const int CURRENT_LSN_COLUMN_ID = 1;
		/// <summary />
		public const int OPERATION_COLUMN_ID = 2;
		/// <summary />
		public const int CONTEXT_COLUMN_ID = 3;
		/// <summary />
		public const int TRANSACTION_ID_COLUMN_ID = 4;
		/// <summary />
		public const int LOGBLOCKGENERATION_COLUMN_ID = 5;
		/// <summary />
		public const int TAG_BITS_COLUMN_ID = 6;
		/// <summary />
		public const int LOG_RECORD_FIXED_LENGTH_COLUMN_ID = 7;
		/// <summary />
		public const int LOG_RECORD_LENGTH_COLUMN_ID = 8;
		/// <summary />
		public const int PREVIOUS_LSN_COLUMN_ID = 9;
		/// <summary />
		public const int FLAG_BITS_COLUMN_ID = 10;
		/// <summary />
		public const int LOG_RESERVE_COLUMN_ID = 11;
		/// <summary />
		public const int ALLOCUNITID_COLUMN_ID = 12;
		/// <summary />
		public const int ALLOCUNITNAME_COLUMN_ID = 13;
		/// <summary />
		public const int PAGE_ID_COLUMN_ID = 14;
		/// <summary />
		public const int SLOT_ID_COLUMN_ID = 15;
		/// <summary />
		public const int PREVIOUS_PAGE_LSN_COLUMN_ID = 16;
		/// <summary />
		public const int PARTITIONID_COLUMN_ID = 17;
		/// <summary />
		public const int ROWFLAGS_COLUMN_ID = 18;
		/// <summary />
		public const int NUM_ELEMENTS_COLUMN_ID = 19;
		/// <summary />
		public const int OFFSET_IN_ROW_COLUMN_ID = 20;
		/// <summary />
		public const int MODIFY_SIZE_COLUMN_ID = 21;
		/// <summary />
		public const int CHECKPOINT_BEGIN_COLUMN_ID = 22;
		/// <summary />
		public const int CHKPT_BEGIN_DB_VERSION_COLUMN_ID = 23;
		/// <summary />
		public const int MAX_XDESID_COLUMN_ID = 24;
		/// <summary />
		public const int NUM_TRANSACTIONS_COLUMN_ID = 25;
		/// <summary />
		public const int CHECKPOINT_END_COLUMN_ID = 26;
		/// <summary />
		public const int CHKPT_END_DB_VERSION_COLUMN_ID = 27;
		/// <summary />
		public const int MINIMUM_LSN_COLUMN_ID = 28;
		/// <summary />
		public const int DIRTY_PAGES_COLUMN_ID = 29;
		/// <summary />
		public const int OLDEST_REPLICATED_BEGIN_LSN_COLUMN_ID = 30;
		/// <summary />
		public const int NEXT_REPLICATED_END_LSN_COLUMN_ID = 31;
		/// <summary />
		public const int LAST_DISTRIBUTED_BACKUP_END_LSN_COLUMN_ID = 32;
		/// <summary />
		public const int LAST_DISTRIBUTED_END_LSN_COLUMN_ID = 33;
		/// <summary />
		public const int REPL_MIN_HOLD_LSN_COLUMN_ID = 34;
		/// <summary />
		public const int SERVER_UID_COLUMN_ID = 35;
		/// <summary />
		public const int SPID_COLUMN_ID = 36;
		/// <summary />
		public const int BEGINLOG_STATUS_COLUMN_ID = 37;
		/// <summary />
		public const int XACT_TYPE_COLUMN_ID = 38;
		/// <summary />
		public const int BEGIN_TIME_COLUMN_ID = 39;
		/// <summary />
		public const int TRANSACTION_NAME_COLUMN_ID = 40;
		/// <summary />
		public const int TRANSACTION_SID_COLUMN_ID = 41;
		/// <summary />
		public const int PARENT_TRANSACTION_ID_COLUMN_ID = 42;
		/// <summary />
		public const int OLDEST_ACTIVE_TRANSACTION_ID_COLUMN_ID = 43;
		/// <summary />
		public const int XACT_ID_COLUMN_ID = 44;
		/// <summary />
		public const int XACT_NODE_ID_COLUMN_ID = 45;
		/// <summary />
		public const int XACT_NODE_LOCAL_ID_COLUMN_ID = 46;
		/// <summary />
		public const int END_AGE_COLUMN_ID = 47;
		/// <summary />
		public const int END_TIME_COLUMN_ID = 48;
		/// <summary />
		public const int TRANSACTION_BEGIN_COLUMN_ID = 49;
		/// <summary />
		public const int REPLICATED_RECORDS_COLUMN_ID = 50;
		/// <summary />
		public const int OLDEST_ACTIVE_LSN_COLUMN_ID = 51;
		/// <summary />
		public const int SERVER_NAME_COLUMN_ID = 52;
		/// <summary />
		public const int DATABASE_NAME_COLUMN_ID = 53;
		/// <summary />
		public const int MARK_NAME_COLUMN_ID = 54;
		/// <summary />
		public const int REPL_PARTITION_ID_COLUMN_ID = 55;
		/// <summary />
		public const int REPL_EPOCH_COLUMN_ID = 56;
		/// <summary />
		public const int REPL_CSN_COLUMN_ID = 57;
		/// <summary />
		public const int REPL_FLAGS_COLUMN_ID = 58;
		/// <summary />
		public const int REPL_MSG_COLUMN_ID = 59;
		/// <summary />
		public const int REPL_SOURCE_COMMIT_TIME_COLUMN_ID = 60;
		/// <summary />
		public const int MASTER_XDESID_COLUMN_ID = 61;
		/// <summary />
		public const int MASTER_DBID_COLUMN_ID = 62;
		/// <summary />
		public const int PREPLOG_BEGIN_LSN_COLUMN_ID = 63;
		/// <summary />
		public const int PREPARE_TIME_COLUMN_ID = 64;
		/// <summary />
		public const int VIRTUAL_CLOCK_COLUMN_ID = 65;
		/// <summary />
		public const int PREVIOUS_SAVEPOINT_COLUMN_ID = 66;
		/// <summary />
		public const int SAVEPOINT_NAME_COLUMN_ID = 67;
		/// <summary />
		public const int ROWBITS_FIRST_BIT_COLUMN_ID = 68;
		/// <summary />
		public const int ROWBITS_BIT_COUNT_COLUMN_ID = 69;
		/// <summary />
		public const int ROWBITS_BIT_VALUE_COLUMN_ID = 70;
		/// <summary />
		public const int NUMBER_OF_LOCKS_COLUMN_ID = 71;
		/// <summary />
		public const int LOCK_INFORMATION_COLUMN_ID = 72;
		/// <summary />
		public const int LSN_BEFORE_WRITES_COLUMN_ID = 73;
		/// <summary />
		public const int PAGES_WRITTEN_COLUMN_ID = 74;
		/// <summary />
		public const int COMMAND_TYPE_COLUMN_ID = 75;
		/// <summary />
		public const int PUBLICATION_ID_COLUMN_ID = 76;
		/// <summary />
		public const int ARTICLE_ID_COLUMN_ID = 77;
		/// <summary />
		public const int PARTIAL_STATUS_COLUMN_ID = 78;
		/// <summary />
		public const int COMMAND_COLUMN_ID = 79;
		/// <summary />
		public const int BYTE_OFFSET_COLUMN_ID = 80;
		/// <summary />
		public const int NEW_VALUE_COLUMN_ID = 81;
		/// <summary />
		public const int OLD_VALUE_COLUMN_ID = 82;
		/// <summary />
		public const int NEW_SPLIT_PAGE_COLUMN_ID = 83;
		/// <summary />
		public const int ROWS_DELETED_COLUMN_ID = 84;
		/// <summary />
		public const int BYTES_FREED_COLUMN_ID = 85;
		/// <summary />
		public const int CI_TABLE_ID_COLUMN_ID = 86;
		/// <summary />
		public const int CI_INDEX_ID_COLUMN_ID = 87;
		/// <summary />
		public const int NEWALLOCUNITID_COLUMN_ID = 88;
		/// <summary />
		public const int FILEGROUP_ID_COLUMN_ID = 89;
		/// <summary />
		public const int META_STATUS_COLUMN_ID = 90;
		/// <summary />
		public const int FILE_STATUS_COLUMN_ID = 91;
		/// <summary />
		public const int FILE_ID_COLUMN_ID = 92;
		/// <summary />
		public const int PHYSICAL_NAME_COLUMN_ID = 93;
		/// <summary />
		public const int LOGICAL_NAME_COLUMN_ID = 94;
		/// <summary />
		public const int FORMAT_LSN_COLUMN_ID = 95;
		/// <summary />
		public const int ROWSETID_COLUMN_ID = 96;
		/// <summary />
		public const int TEXTPTR_COLUMN_ID = 97;
		/// <summary />
		public const int COLUMN_OFFSET_COLUMN_ID = 98;
		/// <summary />
		public const int FLAGS_COLUMN_ID = 99;
		/// <summary />
		public const int TEXT_SIZE_COLUMN_ID = 100;
		/// <summary />
		public const int OFFSET_COLUMN_ID = 101;
		/// <summary />
		public const int OLD_SIZE_COLUMN_ID = 102;
		/// <summary />
		public const int NEW_SIZE_COLUMN_ID = 103;
		/// <summary />
		public const int DESCRIPTION_COLUMN_ID = 104;
		/// <summary />
		public const int BULK_ALLOCATED_EXTENT_COUNT_COLUMN_ID = 105;
		/// <summary />
		public const int BULK_ROWSETID_COLUMN_ID = 106;
		/// <summary />
		public const int BULK_ALLOCUNITID_COLUMN_ID = 107;
		/// <summary />
		public const int BULK_ALLOCATION_FIRST_IAM_PAGE_ID_COLUMN_ID = 108;
		/// <summary />
		public const int BULK_ALLOCATED_EXTENT_IDS_COLUMN_ID = 109;
		/// <summary />
		public const int VLFS_ADDED_COLUMN_ID = 110;
		/// <summary />
		public const int INVALIDATECACHE_ID_COLUMN_ID = 111;
		/// <summary />
		public const int INVALIDATECACHE_KEYS_COLUMN_ID = 112;
		/// <summary />
		public const int COPYVERIONINFO_SOURCE_PAGE_ID_COLUMN_ID = 113;
		/// <summary />
		public const int COPYVERIONINFO_SOURCE_PAGE_LSN_COLUMN_ID = 114;
		/// <summary />
		public const int COPYVERIONINFO_SOURCE_SLOT_ID_COLUMN_ID = 115;
		/// <summary />
		public const int COPYVERIONINFO_SOURCE_SLOT_COUNT_COLUMN_ID = 116;
		/// <summary />
		public const int ROWLOG_CONTENTS_0_COLUMN_ID = 117;
		/// <summary />
		public const int ROWLOG_CONTENTS_1_COLUMN_ID = 118;
		/// <summary />
		public const int ROWLOG_CONTENTS_2_COLUMN_ID = 119;
		/// <summary />
		public const int ROWLOG_CONTENTS_3_COLUMN_ID = 120;
		/// <summary />
		public const int ROWLOG_CONTENTS_4_COLUMN_ID = 121;
		/// <summary />
		public const int ROWLOG_CONTENTS_5_COLUMN_ID = 122;
		/// <summary />
		public const int COMPRESSION_LOG_TYPE_COLUMN_ID = 123;
		/// <summary />
		public const int COMPRESSION_INFO_COLUMN_ID = 124;
		/// <summary />
		public const int PAGEFORMAT_PAGETYPE_COLUMN_ID = 125;
		/// <summary />
		public const int PAGEFORMAT_PAGEFLAGS_COLUMN_ID = 126;
		/// <summary />
		public const int PAGEFORMAT_PAGELEVEL_COLUMN_ID = 127;
		/// <summary />
		public const int PAGEFORMAT_PAGESTAT_COLUMN_ID = 128;
		/// <summary />
		public const int PAGEFORMAT_FORMATOPTION_COLUMN_ID = 129;
		/// <summary />
		public const int LOG_RECORD_COLUMN_ID = 130;


	}
}


/*
 * Records compile-time metadata for sys.fn_dump_dblog: its bracketed full name, a fixed negative
 * ID, type code "IF", four false flags and 116 column constants numbered 1 to 116 without gaps.
 * The column names and numbers match SysFnDblogTraits one for one, so a row reader written against
 * either class gets the same positions, and the two lists must be kept in step when one changes.
 */
namespace SelsaRen.Common.SqlServer2008
{
	public static class SysFnDumpDblogTraits
	{
		public const string FULL_NAME = "[sys].[fn_dump_dblog]";
		public const int ID = -1024577103;
		public const string SCHEMA = "sys";
		public const string NAME = "fn_dump_dblog";
		/// <summary>
		/// "IF" is SQL Server's object type code for an inline table-valued function.
		/// </summary>
		public const string TYPE = "IF";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;


		/// <summary>
		/// IDs are 1-based positions. Subtract one for a zero-based ordinal, so CURRENT_LSN is 0
		/// and OPERATION is 1.
		/// </summary>
		public const int CURRENT_LSN_COLUMN_ID = 1;

		public const int OPERATION_COLUMN_ID = 2;

		public const int CONTEXT_COLUMN_ID = 3;

		/// <summary>
		/// Positions are fixed by declaration order. Adding a column in the middle shifts every
		/// later ID up by one, and because these are const values, callers keep the old numbers
		/// until they are recompiled.
		/// </summary>
		public const int TRANSACTION_ID_COLUMN_ID = 4;

		public const int LOGBLOCKGENERATION_COLUMN_ID = 5;

		public const int TAG_BITS_COLUMN_ID = 6;

		public const int LOG_RECORD_FIXED_LENGTH_COLUMN_ID = 7;

		public const int LOG_RECORD_LENGTH_COLUMN_ID = 8;

		public const int PREVIOUS_LSN_COLUMN_ID = 9;

		public const int FLAG_BITS_COLUMN_ID = 10;

		public const int LOG_RESERVE_COLUMN_ID = 11;

		public const int ALLOCUNITID_COLUMN_ID = 12;

		public const int ALLOCUNITNAME_COLUMN_ID = 13;

		public const int PAGE_ID_COLUMN_ID = 14;

		public const int SLOT_ID_COLUMN_ID = 15;

		public const int PREVIOUS_PAGE_LSN_COLUMN_ID = 16;

		public const int PARTITIONID_COLUMN_ID = 17;

		public const int ROWFLAGS_COLUMN_ID = 18;

		public const int NUM_ELEMENTS_COLUMN_ID = 19;

		public const int OFFSET_IN_ROW_COLUMN_ID = 20;

		public const int MODIFY_SIZE_COLUMN_ID = 21;

		/// <summary>
		/// Columns 22 through 33 hold the checkpoint run, from CHECKPOINT_BEGIN through
		/// LAST_DISTRIBUTED_END_LSN.
		/// </summary>
		public const int CHECKPOINT_BEGIN_COLUMN_ID = 22;

		public const int CHKPT_BEGIN_DB_VERSION_COLUMN_ID = 23;

		public const int MAX_XDESID_COLUMN_ID = 24;

		public const int NUM_TRANSACTIONS_COLUMN_ID = 25;

		public const int CHECKPOINT_END_COLUMN_ID = 26;

		public const int CHKPT_END_DB_VERSION_COLUMN_ID = 27;

		public const int MINIMUM_LSN_COLUMN_ID = 28;

		public const int DIRTY_PAGES_COLUMN_ID = 29;

		public const int OLDEST_REPLICATED_BEGIN_LSN_COLUMN_ID = 30;

		public const int NEXT_REPLICATED_END_LSN_COLUMN_ID = 31;

		public const int LAST_DISTRIBUTED_BACKUP_END_LSN_COLUMN_ID = 32;

		public const int LAST_DISTRIBUTED_END_LSN_COLUMN_ID = 33;

		public const int SERVER_UID_COLUMN_ID = 34;

		/// <summary>
		/// Columns 35 through 57 hold the run from SPID to SAVEPOINT_NAME.
		/// </summary>
		public const int SPID_COLUMN_ID = 35;

		public const int BEGINLOG_STATUS_COLUMN_ID = 36;

		public const int XACT_TYPE_COLUMN_ID = 37;

		public const int BEGIN_TIME_COLUMN_ID = 38;

		public const int TRANSACTION_NAME_COLUMN_ID = 39;

		public const int TRANSACTION_SID_COLUMN_ID = 40;

		public const int XACT_ID_COLUMN_ID = 41;

		public const int XACT_NODE_ID_COLUMN_ID = 42;

		public const int XACT_NODE_LOCAL_ID_COLUMN_ID = 43;

		public const int END_TIME_COLUMN_ID = 44;

		public const int TRANSACTION_BEGIN_COLUMN_ID = 45;

		public const int REPLICATED_RECORDS_COLUMN_ID = 46;

		public const int OLDEST_ACTIVE_LSN_COLUMN_ID = 47;

		public const int SERVER_NAME_COLUMN_ID = 48;

		public const int DATABASE_NAME_COLUMN_ID = 49;

		public const int MARK_NAME_COLUMN_ID = 50;

		public const int MASTER_XDESID_COLUMN_ID = 51;

		public const int MASTER_DBID_COLUMN_ID = 52;

		public const int PREPLOG_BEGIN_LSN_COLUMN_ID = 53;

		public const int PREPARE_TIME_COLUMN_ID = 54;

		public const int VIRTUAL_CLOCK_COLUMN_ID = 55;

		public const int PREVIOUS_SAVEPOINT_COLUMN_ID = 56;

		public const int SAVEPOINT_NAME_COLUMN_ID = 57;

		/// <summary>
		/// ROWBITS_FIRST_BIT, ROWBITS_BIT_COUNT and ROWBITS_BIT_VALUE occupy 58 to 60 in that
		/// order.
		/// </summary>
		public const int ROWBITS_FIRST_BIT_COLUMN_ID = 58;

		public const int ROWBITS_BIT_COUNT_COLUMN_ID = 59;

		public const int ROWBITS_BIT_VALUE_COLUMN_ID = 60;

		public const int NUMBER_OF_LOCKS_COLUMN_ID = 61;

		public const int LOCK_INFORMATION_COLUMN_ID = 62;

		public const int LSN_BEFORE_WRITES_COLUMN_ID = 63;

		public const int PAGES_WRITTEN_COLUMN_ID = 64;

		/// <summary>
		/// The DELTA columns take 65 to 68: DATA_PAGES, RESERVED_PAGES, USED_PAGES, then DATA_ROWS.
		/// </summary>
		public const int DATA_PAGES_DELTA_COLUMN_ID = 65;

		public const int RESERVED_PAGES_DELTA_COLUMN_ID = 66;

		public const int USED_PAGES_DELTA_COLUMN_ID = 67;

		public const int DATA_ROWS_DELTA_COLUMN_ID = 68;

		public const int COMMAND_TYPE_COLUMN_ID = 69;

		public const int PUBLICATION_ID_COLUMN_ID = 70;

		public const int ARTICLE_ID_COLUMN_ID = 71;

		public const int PARTIAL_STATUS_COLUMN_ID = 72;

		public const int COMMAND_COLUMN_ID = 73;

		public const int BYTE_OFFSET_COLUMN_ID = 74;

		public const int NEW_VALUE_COLUMN_ID = 75;

		public const int OLD_VALUE_COLUMN_ID = 76;

		public const int NEW_SPLIT_PAGE_COLUMN_ID = 77;

		public const int ROWS_DELETED_COLUMN_ID = 78;

		public const int BYTES_FREED_COLUMN_ID = 79;

		public const int CI_TABLE_ID_COLUMN_ID = 80;

		public const int CI_INDEX_ID_COLUMN_ID = 81;

		public const int NEWALLOCUNITID_COLUMN_ID = 82;

		public const int FILEGROUP_ID_COLUMN_ID = 83;

		public const int META_STATUS_COLUMN_ID = 84;

		public const int FILE_STATUS_COLUMN_ID = 85;

		public const int FILE_ID_COLUMN_ID = 86;

		public const int PHYSICAL_NAME_COLUMN_ID = 87;

		public const int LOGICAL_NAME_COLUMN_ID = 88;

		public const int FORMAT_LSN_COLUMN_ID = 89;

		public const int ROWSETID_COLUMN_ID = 90;

		public const int TEXTPTR_COLUMN_ID = 91;

		public const int COLUMN_OFFSET_COLUMN_ID = 92;

		public const int FLAGS_COLUMN_ID = 93;

		public const int TEXT_SIZE_COLUMN_ID = 94;

		public const int OFFSET_COLUMN_ID = 95;

		public const int OLD_SIZE_COLUMN_ID = 96;

		public const int NEW_SIZE_COLUMN_ID = 97;

		public const int DESCRIPTION_COLUMN_ID = 98;

		/// <summary>
		/// BULK columns span 99 to 103, starting with the extent count and ending with the extent
		/// IDs.
		/// </summary>
		public const int BULK_ALLOCATED_EXTENT_COUNT_COLUMN_ID = 99;

		public const int BULK_ROWSETID_COLUMN_ID = 100;

		public const int BULK_ALLOCUNITID_COLUMN_ID = 101;

		public const int BULK_ALLOCATION_FIRST_IAM_PAGE_ID_COLUMN_ID = 102;

		public const int BULK_ALLOCATED_EXTENT_IDS_COLUMN_ID = 103;

		/// <summary>
		/// For ROWLOG_CONTENTS_n the ID is 104 + n, so _0 is 104 and _4 is 108.
		/// </summary>
		public const int ROWLOG_CONTENTS_0_COLUMN_ID = 104;

		public const int ROWLOG_CONTENTS_1_COLUMN_ID = 105;

		public const int ROWLOG_CONTENTS_2_COLUMN_ID = 106;

		public const int ROWLOG_CONTENTS_3_COLUMN_ID = 107;

		public const int ROWLOG_CONTENTS_4_COLUMN_ID = 108;

		public const int COMPRESSION_LOG_TYPE_COLUMN_ID = 109;

		public const int COMPRESSION_INFO_COLUMN_ID = 110;

		/// <summary>
		/// The five PAGEFORMAT columns are 111 through 115.
		/// </summary>
		public const int PAGEFORMAT_PAGETYPE_COLUMN_ID = 111;

		public const int PAGEFORMAT_PAGEFLAGS_COLUMN_ID = 112;

		public const int PAGEFORMAT_PAGELEVEL_COLUMN_ID = 113;

		public const int PAGEFORMAT_PAGESTAT_COLUMN_ID = 114;

		public const int PAGEFORMAT_FORMATOPTION_COLUMN_ID = 115;

		/// <summary>
		/// LOG_RECORD is the highest ID, so 116 is also the number of columns described.
		/// </summary>
		public const int LOG_RECORD_COLUMN_ID = 116;

	}
}

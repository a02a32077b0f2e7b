/*
 * Gives the fixed metadata of [sys].[fn_dump_dblog] as const fields: FULL_NAME, SCHEMA and NAME,
 * an Int32 ID, the type code IF, four flags that are all false, and one ordinal for each result
 * column from 1 to 130, with no gaps or repeats. C# inlines const values into every assembly that
 * reads them, so a number edited here reaches callers only after they are rebuilt.
 * SysFnDumpDblogXtpTraits uses the same names with the same ordinals for 1 to 130.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
  public static class SysFnDumpDblogTraits
  {
    /// <summary>
    /// FULL_NAME is SCHEMA and NAME, each wrapped in square brackets and joined by a dot: "sys" and
    /// "fn_dump_dblog" give "[sys].[fn_dump_dblog]". The three are separate literals, so a rename
    /// has to change all of them together.
    /// </summary>
    public const string FULL_NAME = "[sys].[fn_dump_dblog]";
    /// <summary>
    /// ID is a negative Int32, so anything that receives it must be a signed type; widening it to
    /// Int64 keeps the value, but an unsigned type cannot hold it.
    /// </summary>
    public const Int32 ID = -1024577103;
    public const string SCHEMA = "sys";
    public const string NAME = "fn_dump_dblog";
    /// <summary>
    /// IF is the SQL Server object type code for an inline table-valued function; the TF used by
    /// some sibling classes marks a multi-statement table-valued function.
    /// </summary>
    public const string TYPE = @"IF";
    /// <summary>
    /// All four flags are false for this object, and because they are constants, tests on them in
    /// calling code fold to a fixed result at compile time.
    /// </summary>
    public const Boolean IS_SYSTEM_TABLE = false;
    public const Boolean IS_TABLE = false;
    public const Boolean IS_FAKE_TABLE = false;
    public const Boolean IS_TABLE_FUNCTION = false;
    /// <summary>
    /// Ordinals start at 1 and rise by one per line in the order declared, so a zero-based position
    /// is the ordinal minus one: CURRENT_LSN 1 maps to 0, and LOG_RECORD 130 maps to 129. Inserting
    /// a column in the middle means renumbering every later constant.
    /// </summary>
    public const Int32 CURRENT_LSN_COLUMN_ID = 1;
    public const Int32 OPERATION_COLUMN_ID = 2;
    public const Int32 CONTEXT_COLUMN_ID = 3;
    public const Int32 TRANSACTION_ID_COLUMN_ID = 4;
    public const Int32 LOGBLOCKGENERATION_COLUMN_ID = 5;
    public const Int32 TAG_BITS_COLUMN_ID = 6;
    public const Int32 LOG_RECORD_FIXED_LENGTH_COLUMN_ID = 7;
    public const Int32 LOG_RECORD_LENGTH_COLUMN_ID = 8;
    public const Int32 PREVIOUS_LSN_COLUMN_ID = 9;
    public const Int32 FLAG_BITS_COLUMN_ID = 10;
    public const Int32 LOG_RESERVE_COLUMN_ID = 11;
    public const Int32 ALLOCUNITID_COLUMN_ID = 12;
    public const Int32 ALLOCUNITNAME_COLUMN_ID = 13;
    /// <summary>
    /// The same field names take different ordinals in other classes. PAGE_ID and SLOT_ID are 14
    /// and 15 here but 2 and 3 in SysFnPhysLocCrackerTraits, and FILE_ID is 92 here but 1 there.
    /// The class, not the field name, fixes the number.
    /// </summary>
    public const Int32 PAGE_ID_COLUMN_ID = 14;
    public const Int32 SLOT_ID_COLUMN_ID = 15;
    public const Int32 PREVIOUS_PAGE_LSN_COLUMN_ID = 16;
    public const Int32 PARTITIONID_COLUMN_ID = 17;
    public const Int32 ROWFLAGS_COLUMN_ID = 18;
    public const Int32 NUM_ELEMENTS_COLUMN_ID = 19;
    public const Int32 OFFSET_IN_ROW_COLUMN_ID = 20;
    public const Int32 MODIFY_SIZE_COLUMN_ID = 21;
    /// <summary>
    /// CHECKPOINT_BEGIN 22 and its version column 23 come before the transaction-count fields, and
    /// CHECKPOINT_END 26 and CHKPT_END_DB_VERSION 27 follow them, so each begin column is not
    /// adjacent to its end column.
    /// </summary>
    public const Int32 CHECKPOINT_BEGIN_COLUMN_ID = 22;
    public const Int32 CHKPT_BEGIN_DB_VERSION_COLUMN_ID = 23;
    public const Int32 MAX_XDESID_COLUMN_ID = 24;
    public const Int32 NUM_TRANSACTIONS_COLUMN_ID = 25;
    public const Int32 CHECKPOINT_END_COLUMN_ID = 26;
    public const Int32 CHKPT_END_DB_VERSION_COLUMN_ID = 27;
    public const Int32 MINIMUM_LSN_COLUMN_ID = 28;
    public const Int32 DIRTY_PAGES_COLUMN_ID = 29;
    public const Int32 OLDEST_REPLICATED_BEGIN_LSN_COLUMN_ID = 30;
    public const Int32 NEXT_REPLICATED_END_LSN_COLUMN_ID = 31;
    public const Int32 LAST_DISTRIBUTED_BACKUP_END_LSN_COLUMN_ID = 32;
    public const Int32 LAST_DISTRIBUTED_END_LSN_COLUMN_ID = 33;
    public const Int32 REPL_MIN_HOLD_LSN_COLUMN_ID = 34;
    public const Int32 SERVER_UID_COLUMN_ID = 35;
    public const Int32 SPID_COLUMN_ID = 36;
    public const Int32 BEGINLOG_STATUS_COLUMN_ID = 37;
    public const Int32 XACT_TYPE_COLUMN_ID = 38;
    public const Int32 BEGIN_TIME_COLUMN_ID = 39;
    public const Int32 TRANSACTION_NAME_COLUMN_ID = 40;
    public const Int32 TRANSACTION_SID_COLUMN_ID = 41;
    public const Int32 PARENT_TRANSACTION_ID_COLUMN_ID = 42;
    public const Int32 OLDEST_ACTIVE_TRANSACTION_ID_COLUMN_ID = 43;
    public const Int32 XACT_ID_COLUMN_ID = 44;
    public const Int32 XACT_NODE_ID_COLUMN_ID = 45;
    public const Int32 XACT_NODE_LOCAL_ID_COLUMN_ID = 46;
    public const Int32 END_AGE_COLUMN_ID = 47;
    public const Int32 END_TIME_COLUMN_ID = 48;
    public const Int32 TRANSACTION_BEGIN_COLUMN_ID = 49;
    public const Int32 REPLICATED_RECORDS_COLUMN_ID = 50;
    public const Int32 OLDEST_ACTIVE_LSN_COLUMN_ID = 51;
    public const Int32 SERVER_NAME_COLUMN_ID = 52;
    public const Int32 DATABASE_NAME_COLUMN_ID = 53;
    public const Int32 MARK_NAME_COLUMN_ID = 54;
    public const Int32 REPL_PARTITION_ID_COLUMN_ID = 55;
    public const Int32 REPL_EPOCH_COLUMN_ID = 56;
    public const Int32 REPL_CSN_COLUMN_ID = 57;
    public const Int32 REPL_FLAGS_COLUMN_ID = 58;
    public const Int32 REPL_MSG_COLUMN_ID = 59;
    public const Int32 REPL_SOURCE_COMMIT_TIME_COLUMN_ID = 60;
    public const Int32 MASTER_XDESID_COLUMN_ID = 61;
    public const Int32 MASTER_DBID_COLUMN_ID = 62;
    public const Int32 PREPLOG_BEGIN_LSN_COLUMN_ID = 63;
    public const Int32 PREPARE_TIME_COLUMN_ID = 64;
    public const Int32 VIRTUAL_CLOCK_COLUMN_ID = 65;
    public const Int32 PREVIOUS_SAVEPOINT_COLUMN_ID = 66;
    public const Int32 SAVEPOINT_NAME_COLUMN_ID = 67;
    public const Int32 ROWBITS_FIRST_BIT_COLUMN_ID = 68;
    public const Int32 ROWBITS_BIT_COUNT_COLUMN_ID = 69;
    public const Int32 ROWBITS_BIT_VALUE_COLUMN_ID = 70;
    public const Int32 NUMBER_OF_LOCKS_COLUMN_ID = 71;
    public const Int32 LOCK_INFORMATION_COLUMN_ID = 72;
    public const Int32 LSN_BEFORE_WRITES_COLUMN_ID = 73;
    public const Int32 PAGES_WRITTEN_COLUMN_ID = 74;
    public const Int32 COMMAND_TYPE_COLUMN_ID = 75;
    public const Int32 PUBLICATION_ID_COLUMN_ID = 76;
    public const Int32 ARTICLE_ID_COLUMN_ID = 77;
    public const Int32 PARTIAL_STATUS_COLUMN_ID = 78;
    public const Int32 COMMAND_COLUMN_ID = 79;
    public const Int32 BYTE_OFFSET_COLUMN_ID = 80;
    public const Int32 NEW_VALUE_COLUMN_ID = 81;
    public const Int32 OLD_VALUE_COLUMN_ID = 82;
    public const Int32 NEW_SPLIT_PAGE_COLUMN_ID = 83;
    public const Int32 ROWS_DELETED_COLUMN_ID = 84;
    public const Int32 BYTES_FREED_COLUMN_ID = 85;
    public const Int32 CI_TABLE_ID_COLUMN_ID = 86;
    public const Int32 CI_INDEX_ID_COLUMN_ID = 87;
    public const Int32 NEWALLOCUNITID_COLUMN_ID = 88;
    public const Int32 FILEGROUP_ID_COLUMN_ID = 89;
    public const Int32 META_STATUS_COLUMN_ID = 90;
    public const Int32 FILE_STATUS_COLUMN_ID = 91;
    public const Int32 FILE_ID_COLUMN_ID = 92;
    public const Int32 PHYSICAL_NAME_COLUMN_ID = 93;
    public const Int32 LOGICAL_NAME_COLUMN_ID = 94;
    public const Int32 FORMAT_LSN_COLUMN_ID = 95;
    public const Int32 ROWSETID_COLUMN_ID = 96;
    public const Int32 TEXTPTR_COLUMN_ID = 97;
    public const Int32 COLUMN_OFFSET_COLUMN_ID = 98;
    public const Int32 FLAGS_COLUMN_ID = 99;
    public const Int32 TEXT_SIZE_COLUMN_ID = 100;
    public const Int32 OFFSET_COLUMN_ID = 101;
    public const Int32 OLD_SIZE_COLUMN_ID = 102;
    public const Int32 NEW_SIZE_COLUMN_ID = 103;
    public const Int32 DESCRIPTION_COLUMN_ID = 104;
    public const Int32 BULK_ALLOCATED_EXTENT_COUNT_COLUMN_ID = 105;
    public const Int32 BULK_ROWSETID_COLUMN_ID = 106;
    public const Int32 BULK_ALLOCUNITID_COLUMN_ID = 107;
    public const Int32 BULK_ALLOCATION_FIRST_IAM_PAGE_ID_COLUMN_ID = 108;
    public const Int32 BULK_ALLOCATED_EXTENT_IDS_COLUMN_ID = 109;
    public const Int32 VLFS_ADDED_COLUMN_ID = 110;
    public const Int32 INVALIDATECACHE_ID_COLUMN_ID = 111;
    public const Int32 INVALIDATECACHE_KEYS_COLUMN_ID = 112;
    public const Int32 COPYVERIONINFO_SOURCE_PAGE_ID_COLUMN_ID = 113;
    public const Int32 COPYVERIONINFO_SOURCE_PAGE_LSN_COLUMN_ID = 114;
    public const Int32 COPYVERIONINFO_SOURCE_SLOT_ID_COLUMN_ID = 115;
    public const Int32 COPYVERIONINFO_SOURCE_SLOT_COUNT_COLUMN_ID = 116;
    /// <summary>
    /// ROWLOG_CONTENTS_0 to _5 take six consecutive ordinals, 117 to 122, so the column for suffix
    /// k is 117 + k; for example, k = 4 gives 121. A loop over k stops at 5, because 123 belongs to
    /// COMPRESSION_LOG_TYPE.
    /// </summary>
    public const Int32 ROWLOG_CONTENTS_0_COLUMN_ID = 117;
    public const Int32 ROWLOG_CONTENTS_1_COLUMN_ID = 118;
    public const Int32 ROWLOG_CONTENTS_2_COLUMN_ID = 119;
    public const Int32 ROWLOG_CONTENTS_3_COLUMN_ID = 120;
    public const Int32 ROWLOG_CONTENTS_4_COLUMN_ID = 121;
    public const Int32 ROWLOG_CONTENTS_5_COLUMN_ID = 122;
    public const Int32 COMPRESSION_LOG_TYPE_COLUMN_ID = 123;
    public const Int32 COMPRESSION_INFO_COLUMN_ID = 124;
    /// <summary>
    /// The five PAGEFORMAT ordinals run from 125 to 129 in the order type, flags, level, stat and
    /// format option.
    /// </summary>
    public const Int32 PAGEFORMAT_PAGETYPE_COLUMN_ID = 125;
    public const Int32 PAGEFORMAT_PAGEFLAGS_COLUMN_ID = 126;
    public const Int32 PAGEFORMAT_PAGELEVEL_COLUMN_ID = 127;
    public const Int32 PAGEFORMAT_PAGESTAT_COLUMN_ID = 128;
    public const Int32 PAGEFORMAT_FORMATOPTION_COLUMN_ID = 129;
    /// <summary>
    /// LOG_RECORD at 130 is the highest ordinal, so 130 is also the column count. An array indexed
    /// directly by ordinal needs length 131.
    /// </summary>
    public const Int32 LOG_RECORD_COLUMN_ID = 130;
  }
}

/*
 * Holds fixed metadata for table-valued functions in the sys schema, with one static class per
 * function, grouped under a namespace tied to SQL Server 2014. Every class has the same shape: a
 * bracket-quoted full name, an integer ID, the schema and bare name as separate strings, a type
 * code, four classification flags, and one constant per result column giving its 1-based position.
 * The classes hold no state and have no methods, so there is no call order to keep; callers read
 * the constants directly. Every member is a const, so C# copies its value into each compiled
 * caller, and an edit here reaches another assembly only after that assembly is rebuilt.
 */
namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Metadata for sys.fn_dump_dblog_xtp, an inline function by its TYPE code, with the widest
    /// result set in this file: column positions run gaplessly from 1 to 142.
    /// </summary>
    public static class SysFnDumpDblogXtpTraits
    {
        /// <summary>
        /// Spells out "[" + SCHEMA + "].[" + NAME + "]" as one literal, so it can go straight into
        /// T-SQL text. Nothing links it to SCHEMA and NAME, so a change to either must be copied
        /// here by hand in every class.
        /// </summary>
        public const string FULL_NAME = "[sys].[fn_dump_dblog_xtp]";

        /// <summary>
        /// A fixed negative integer. Nothing in this file computes it or checks it against a
        /// server, so treat it as an opaque key that must stay exactly as written.
        /// </summary>
        public const int ID = -1010912794;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_dump_dblog_xtp";
        /// <summary>
        /// Uses the sys.objects type codes: "IF" marks an inline table-valued function, and "TF",
        /// used by other classes here, marks a multi-statement table-valued function.
        /// </summary>
        public const string TYPE = "IF";
        /// <summary>
        /// All four flags are false in this class and in every other class in the file, so any
        /// branch on them takes the same path for each of these functions, whatever TYPE says.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column IDs start at 1 and rise by one in declared order, so each ID equals the column's
        /// ordinal position. A reader indexed from zero must subtract one: OPERATION_COLUMN_ID 2
        /// maps to index 1. Inserting a column in the middle means renumbering every constant after
        /// it.
        /// </summary>
        public const int CURRENT_LSN_COLUMN_ID = 1;
        public const int OPERATION_COLUMN_ID = 2;
        public const int CONTEXT_COLUMN_ID = 3;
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
        public const int CHECKPOINT_BEGIN_COLUMN_ID = 22;
        public const int CHKPT_BEGIN_DB_VERSION_COLUMN_ID = 23;
        public const int MAX_XDESID_COLUMN_ID = 24;
        public const int NUM_TRANSACTIONS_COLUMN_ID = 25;
        public const int CHECKPOINT_END_COLUMN_ID = 26;
        public const int CHKPT_END_DB_VERSION_COLUMN_ID = 27;
        /// <summary>
        /// The LSN-related columns are not contiguous: they are spread through the list, for
        /// example CURRENT_LSN at 1, PREVIOUS_LSN at 9, MINIMUM_LSN at 28 and FORMAT_LSN at 95.
        /// Look each one up by name rather than assuming they sit together.
        /// </summary>
        public const int MINIMUM_LSN_COLUMN_ID = 28;
        public const int DIRTY_PAGES_COLUMN_ID = 29;
        public const int OLDEST_REPLICATED_BEGIN_LSN_COLUMN_ID = 30;
        public const int NEXT_REPLICATED_END_LSN_COLUMN_ID = 31;
        public const int LAST_DISTRIBUTED_BACKUP_END_LSN_COLUMN_ID = 32;
        public const int LAST_DISTRIBUTED_END_LSN_COLUMN_ID = 33;
        public const int REPL_MIN_HOLD_LSN_COLUMN_ID = 34;
        public const int SERVER_UID_COLUMN_ID = 35;
        public const int SPID_COLUMN_ID = 36;
        public const int BEGINLOG_STATUS_COLUMN_ID = 37;
        public const int XACT_TYPE_COLUMN_ID = 38;
        public const int BEGIN_TIME_COLUMN_ID = 39;
        public const int TRANSACTION_NAME_COLUMN_ID = 40;
        public const int TRANSACTION_SID_COLUMN_ID = 41;
        public const int PARENT_TRANSACTION_ID_COLUMN_ID = 42;
        public const int OLDEST_ACTIVE_TRANSACTION_ID_COLUMN_ID = 43;
        public const int XACT_ID_COLUMN_ID = 44;
        public const int XACT_NODE_ID_COLUMN_ID = 45;
        public const int XACT_NODE_LOCAL_ID_COLUMN_ID = 46;
        public const int END_AGE_COLUMN_ID = 47;
        public const int END_TIME_COLUMN_ID = 48;
        public const int TRANSACTION_BEGIN_COLUMN_ID = 49;
        public const int REPLICATED_RECORDS_COLUMN_ID = 50;
        public const int OLDEST_ACTIVE_LSN_COLUMN_ID = 51;
        public const int SERVER_NAME_COLUMN_ID = 52;
        public const int DATABASE_NAME_COLUMN_ID = 53;
        public const int MARK_NAME_COLUMN_ID = 54;
        public const int REPL_PARTITION_ID_COLUMN_ID = 55;
        public const int REPL_EPOCH_COLUMN_ID = 56;
        public const int REPL_CSN_COLUMN_ID = 57;
        public const int REPL_FLAGS_COLUMN_ID = 58;
        public const int REPL_MSG_COLUMN_ID = 59;
        public const int REPL_SOURCE_COMMIT_TIME_COLUMN_ID = 60;
        public const int MASTER_XDESID_COLUMN_ID = 61;
        public const int MASTER_DBID_COLUMN_ID = 62;
        public const int PREPLOG_BEGIN_LSN_COLUMN_ID = 63;
        public const int PREPARE_TIME_COLUMN_ID = 64;
        public const int VIRTUAL_CLOCK_COLUMN_ID = 65;
        public const int PREVIOUS_SAVEPOINT_COLUMN_ID = 66;
        public const int SAVEPOINT_NAME_COLUMN_ID = 67;
        public const int ROWBITS_FIRST_BIT_COLUMN_ID = 68;
        public const int ROWBITS_BIT_COUNT_COLUMN_ID = 69;
        public const int ROWBITS_BIT_VALUE_COLUMN_ID = 70;
        public const int NUMBER_OF_LOCKS_COLUMN_ID = 71;
        public const int LOCK_INFORMATION_COLUMN_ID = 72;
        public const int LSN_BEFORE_WRITES_COLUMN_ID = 73;
        public const int PAGES_WRITTEN_COLUMN_ID = 74;
        public const int COMMAND_TYPE_COLUMN_ID = 75;
        public const int PUBLICATION_ID_COLUMN_ID = 76;
        public const int ARTICLE_ID_COLUMN_ID = 77;
        public const int PARTIAL_STATUS_COLUMN_ID = 78;
        public const int COMMAND_COLUMN_ID = 79;
        public const int BYTE_OFFSET_COLUMN_ID = 80;
        public const int NEW_VALUE_COLUMN_ID = 81;
        public const int OLD_VALUE_COLUMN_ID = 82;
        public const int NEW_SPLIT_PAGE_COLUMN_ID = 83;
        public const int ROWS_DELETED_COLUMN_ID = 84;
        public const int BYTES_FREED_COLUMN_ID = 85;
        public const int CI_TABLE_ID_COLUMN_ID = 86;
        public const int CI_INDEX_ID_COLUMN_ID = 87;
        public const int NEWALLOCUNITID_COLUMN_ID = 88;
        public const int FILEGROUP_ID_COLUMN_ID = 89;
        public const int META_STATUS_COLUMN_ID = 90;
        public const int FILE_STATUS_COLUMN_ID = 91;
        public const int FILE_ID_COLUMN_ID = 92;
        public const int PHYSICAL_NAME_COLUMN_ID = 93;
        public const int LOGICAL_NAME_COLUMN_ID = 94;
        public const int FORMAT_LSN_COLUMN_ID = 95;
        public const int ROWSETID_COLUMN_ID = 96;
        public const int TEXTPTR_COLUMN_ID = 97;
        public const int COLUMN_OFFSET_COLUMN_ID = 98;
        public const int FLAGS_COLUMN_ID = 99;
        public const int TEXT_SIZE_COLUMN_ID = 100;
        /// <summary>
        /// The six ROWLOG_CONTENTS constants sit in a block from 117 to 122, so suffix n maps to
        /// 117 + n; suffix 3 gives 120, the value declared below.
        /// </summary>
        public const int OFFSET_COLUMN_ID = 101;
        public const int OLD_SIZE_COLUMN_ID = 102;
        public const int NEW_SIZE_COLUMN_ID = 103;
        public const int DESCRIPTION_COLUMN_ID = 104;
        public const int BULK_ALLOCATED_EXTENT_COUNT_COLUMN_ID = 105;
        public const int BULK_ROWSETID_COLUMN_ID = 106;
        public const int BULK_ALLOCUNITID_COLUMN_ID = 107;
        public const int BULK_ALLOCATION_FIRST_IAM_PAGE_ID_COLUMN_ID = 108;
        public const int BULK_ALLOCATED_EXTENT_IDS_COLUMN_ID = 109;
        public const int VLFS_ADDED_COLUMN_ID = 110;
        public const int INVALIDATECACHE_ID_COLUMN_ID = 111;
        public const int INVALIDATECACHE_KEYS_COLUMN_ID = 112;
        /// <summary>
        /// The four COPYVERIONINFO constants, 113 to 116, are public identifiers exactly as
        /// spelled. Renaming them would break every caller that uses these names.
        /// </summary>
        public const int COPYVERIONINFO_SOURCE_PAGE_ID_COLUMN_ID = 113;
        public const int COPYVERIONINFO_SOURCE_PAGE_LSN_COLUMN_ID = 114;
        public const int COPYVERIONINFO_SOURCE_SLOT_ID_COLUMN_ID = 115;
        public const int COPYVERIONINFO_SOURCE_SLOT_COUNT_COLUMN_ID = 116;
        public const int ROWLOG_CONTENTS_0_COLUMN_ID = 117;
        public const int ROWLOG_CONTENTS_1_COLUMN_ID = 118;
        public const int ROWLOG_CONTENTS_2_COLUMN_ID = 119;
        public const int ROWLOG_CONTENTS_3_COLUMN_ID = 120;
        public const int ROWLOG_CONTENTS_4_COLUMN_ID = 121;
        public const int ROWLOG_CONTENTS_5_COLUMN_ID = 122;
        public const int COMPRESSION_LOG_TYPE_COLUMN_ID = 123;
        public const int COMPRESSION_INFO_COLUMN_ID = 124;
        public const int PAGEFORMAT_PAGETYPE_COLUMN_ID = 125;
        public const int PAGEFORMAT_PAGEFLAGS_COLUMN_ID = 126;
        public const int PAGEFORMAT_PAGELEVEL_COLUMN_ID = 127;
        public const int PAGEFORMAT_PAGESTAT_COLUMN_ID = 128;
        public const int PAGEFORMAT_FORMATOPTION_COLUMN_ID = 129;
        /// <summary>
        /// LOG_RECORD at 130 and OPERATION_DESC at 131 come just before the final block, which runs
        /// from 132 to 142.
        /// </summary>
        public const int LOG_RECORD_COLUMN_ID = 130;
        public const int OPERATION_DESC_COLUMN_ID = 131;
        public const int TX_END_TIMESTAMP_COLUMN_ID = 132;
        public const int TOTAL_SIZE_COLUMN_ID = 133;
        public const int TABLE_ID_COLUMN_ID = 134;
        public const int NEWROW_IDENTITY_COLUMN_ID = 135;
        public const int NEWROW_DATA_COLUMN_ID = 136;
        public const int NEWROW_DATASIZE_COLUMN_ID = 137;
        public const int OLDROW_BEGIN_TIMESTAMP_COLUMN_ID = 138;
        public const int OLDROW_IDENTITY_COLUMN_ID = 139;
        public const int OLDROW_KEY_DATA_COLUMN_ID = 140;
        public const int OLDROW_KEY_DATASIZE_COLUMN_ID = 141;
        /// <summary>
        /// As the last gapless entry, 142 also equals the number of result columns this class
        /// describes, so a reader can check a row's field count against it.
        /// </summary>
        public const int XTP_DESCRIPTION_COLUMN_ID = 142;
    }

    /// <summary>
    /// Metadata for sys.fn_EnumCurrentPrincipals, a multi-statement function by its "TF" code, with
    /// four result columns at positions 1 to 4.
    /// </summary>
    public static class SysFnEnumCurrentPrincipalsTraits
    {
        public const string FULL_NAME = "[sys].[fn_EnumCurrentPrincipals]";

        public const int ID = -485928087;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_EnumCurrentPrincipals";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// DB_NAME is position 1 here, while DATABASE_NAME_COLUMN_ID in other classes has other
        /// values (53, 22, 14). Same-meaning columns do not share positions across functions.
        /// </summary>
        public const int DB_NAME_COLUMN_ID = 1;
        public const int CURRENT_PRINCIPAL_COLUMN_ID = 2;
        public const int MIRRORING_ROLE_COLUMN_ID = 3;
        public const int MIRRORING_STATE_COLUMN_ID = 4;
    }

    /// <summary>
    /// Metadata for sys.fn_get_audit_file, an inline function by its "IF" code, with 32 result
    /// columns numbered 1 to 32 without gaps.
    /// </summary>
    public static class SysFnGetAuditFileTraits
    {
        public const string FULL_NAME = "[sys].[fn_get_audit_file]";

        public const int ID = -647968877;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_get_audit_file";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// EVENT_TIME is position 1 and SEQUENCE_NUMBER is 2, so a zero-based reader finds them at
        /// indices 0 and 1.
        /// </summary>
        public const int EVENT_TIME_COLUMN_ID = 1;
        public const int SEQUENCE_NUMBER_COLUMN_ID = 2;
        public const int ACTION_ID_COLUMN_ID = 3;
        public const int SUCCEEDED_COLUMN_ID = 4;
        public const int PERMISSION_BITMASK_COLUMN_ID = 5;
        public const int IS_COLUMN_PERMISSION_COLUMN_ID = 6;
        public const int SESSION_ID_COLUMN_ID = 7;
        public const int SERVER_PRINCIPAL_ID_COLUMN_ID = 8;
        public const int DATABASE_PRINCIPAL_ID_COLUMN_ID = 9;
        public const int TARGET_SERVER_PRINCIPAL_ID_COLUMN_ID = 10;
        public const int TARGET_DATABASE_PRINCIPAL_ID_COLUMN_ID = 11;
        public const int OBJECT_ID_COLUMN_ID = 12;
        public const int CLASS_TYPE_COLUMN_ID = 13;
        public const int SESSION_SERVER_PRINCIPAL_NAME_COLUMN_ID = 14;
        public const int SERVER_PRINCIPAL_NAME_COLUMN_ID = 15;
        public const int SERVER_PRINCIPAL_SID_COLUMN_ID = 16;
        public const int DATABASE_PRINCIPAL_NAME_COLUMN_ID = 17;
        public const int TARGET_SERVER_PRINCIPAL_NAME_COLUMN_ID = 18;
        public const int TARGET_SERVER_PRINCIPAL_SID_COLUMN_ID = 19;
        public const int TARGET_DATABASE_PRINCIPAL_NAME_COLUMN_ID = 20;
        public const int SERVER_INSTANCE_NAME_COLUMN_ID = 21;
        public const int DATABASE_NAME_COLUMN_ID = 22;
        public const int SCHEMA_NAME_COLUMN_ID = 23;
        public const int OBJECT_NAME_COLUMN_ID = 24;
        public const int STATEMENT_COLUMN_ID = 25;
        public const int ADDITIONAL_INFORMATION_COLUMN_ID = 26;
        /// <summary>
        /// FILE_NAME at 27 and AUDIT_FILE_OFFSET at 28 sit next to each other, so a zero-based
        /// reader finds them at indices 26 and 27.
        /// </summary>
        public const int FILE_NAME_COLUMN_ID = 27;
        public const int AUDIT_FILE_OFFSET_COLUMN_ID = 28;
        public const int USER_DEFINED_EVENT_ID_COLUMN_ID = 29;
        public const int USER_DEFINED_INFORMATION_COLUMN_ID = 30;
        public const int AUDIT_SCHEMA_VERSION_COLUMN_ID = 31;
        /// <summary>
        /// SEQUENCE_GROUP_ID, at 32, is the last position for this function and so equals its
        /// column count.
        /// </summary>
        public const int SEQUENCE_GROUP_ID_COLUMN_ID = 32;
    }

    /// <summary>
    /// Metadata for sys.fn_get_sql, an inline function, with five result columns. TEXT is last at
    /// 5, after the DBID, OBJECTID, NUMBER and ENCRYPTED positions.
    /// </summary>
    public static class SysFnGetSqlTraits
    {
        public const string FULL_NAME = "[sys].[fn_get_sql]";

        public const int ID = -432442948;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_get_sql";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int DBID_COLUMN_ID = 1;
        public const int OBJECTID_COLUMN_ID = 2;
        public const int NUMBER_COLUMN_ID = 3;
        public const int ENCRYPTED_COLUMN_ID = 4;
        public const int TEXT_COLUMN_ID = 5;
    }

    /// <summary>
    /// Metadata for sys.fn_helpcollations, an inline function with two result columns.
    /// </summary>
    public static class SysFnHelpcollationsTraits
    {
        public const string FULL_NAME = "[sys].[fn_helpcollations]";

        public const int ID = -852794453;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_helpcollations";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// NAME_COLUMN_ID is an int column position. It is unrelated to the class's NAME string
        /// constant, which holds the function's bare name, although the words match.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int DESCRIPTION_COLUMN_ID = 2;
    }

    /// <summary>
    /// Metadata for sys.fn_helpdatatypemap, a multi-statement function with 22 columns: a source
    /// group from 2 to 12, a destination group from 13 to 20, then DATALOSS at 21 and IS_DEFAULT at
    /// 22.
    /// </summary>
    public static class SysFnHelpdatatypemapTraits
    {
        public const string FULL_NAME = "[sys].[fn_helpdatatypemap]";

        public const int ID = -705212384;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_helpdatatypemap";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int MAPPING_ID_COLUMN_ID = 1;
        public const int SOURCE_DBMS_COLUMN_ID = 2;
        public const int SOURCE_VERSION_COLUMN_ID = 3;
        public const int SOURCE_TYPE_COLUMN_ID = 4;
        /// <summary>
        /// The source group has min and max pairs for length, precision and scale, but the
        /// destination group has a single column for each. So the groups have no fixed offset:
        /// SOURCE_TYPE is 4 while DESTINATION_TYPE is 15, but SOURCE_NULLABLE is 11 while
        /// DESTINATION_NULLABLE is 19.
        /// </summary>
        public const int SOURCE_LENGTH_MIN_COLUMN_ID = 5;
        public const int SOURCE_LENGTH_MAX_COLUMN_ID = 6;
        public const int SOURCE_PRECISION_MIN_COLUMN_ID = 7;
        public const int SOURCE_PRECISION_MAX_COLUMN_ID = 8;
        public const int SOURCE_SCALE_MIN_COLUMN_ID = 9;
        public const int SOURCE_SCALE_MAX_COLUMN_ID = 10;
        public const int SOURCE_NULLABLE_COLUMN_ID = 11;
        public const int SOURCE_CREATEPARAMS_COLUMN_ID = 12;
        public const int DESTINATION_DBMS_COLUMN_ID = 13;
        public const int DESTINATION_VERSION_COLUMN_ID = 14;
        public const int DESTINATION_TYPE_COLUMN_ID = 15;
        public const int DESTINATION_LENGTH_COLUMN_ID = 16;
        public const int DESTINATION_PRECISION_COLUMN_ID = 17;
        public const int DESTINATION_SCALE_COLUMN_ID = 18;
        public const int DESTINATION_NULLABLE_COLUMN_ID = 19;
        public const int DESTINATION_CREATEPARAMS_COLUMN_ID = 20;
        public const int DATALOSS_COLUMN_ID = 21;
        public const int IS_DEFAULT_COLUMN_ID = 22;
    }

    /// <summary>
    /// Metadata for sys.fn_listextendedproperty, a multi-statement function with four columns:
    /// OBJTYPE, OBJNAME, NAME and VALUE at positions 1 to 4.
    /// </summary>
    public static class SysFnListextendedpropertyTraits
    {
        public const string FULL_NAME = "[sys].[fn_listextendedproperty]";

        public const int ID = -572068538;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_listextendedproperty";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int OBJTYPE_COLUMN_ID = 1;
        public const int OBJNAME_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        /// <summary>
        /// VALUE_COLUMN_ID is 4 here, 4 in the filter-info class and 3 in the trace-info class.
        /// Always qualify it with the class name rather than reusing a value from a neighbour.
        /// </summary>
        public const int VALUE_COLUMN_ID = 4;
    }

    /// <summary>
    /// Metadata for sys.fn_MSxe_read_event_stream, an inline function with two result columns.
    /// </summary>
    public static class SysFnMSxeReadEventStreamTraits
    {
        public const string FULL_NAME = "[sys].[fn_MSxe_read_event_stream]";

        public const int ID = -966223978;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_MSxe_read_event_stream";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// TYPE_COLUMN_ID is the int position of a result column. It is separate from this class's
        /// TYPE string, which holds the function's own type code.
        /// </summary>
        public const int TYPE_COLUMN_ID = 1;
        public const int DATA_COLUMN_ID = 2;
    }

    /// <summary>
    /// Metadata for sys.fn_my_permissions, a multi-statement function with three result columns at
    /// positions 1 to 3.
    /// </summary>
    public static class SysFnMyPermissionsTraits
    {
        public const string FULL_NAME = "[sys].[fn_my_permissions]";

        public const int ID = -462384620;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_my_permissions";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int ENTITY_NAME_COLUMN_ID = 1;
        public const int SUBENTITY_NAME_COLUMN_ID = 2;
        public const int PERMISSION_NAME_COLUMN_ID = 3;
    }

    /// <summary>
    /// Metadata for sys.fn_PhysLocCracker, a multi-statement function whose three result columns
    /// are FILE_ID, PAGE_ID and SLOT_ID, at positions 1 to 3.
    /// </summary>
    public static class SysFnPhysLocCrackerTraits
    {
        public const string FULL_NAME = "[sys].[fn_PhysLocCracker]";

        public const int ID = -795233039;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_PhysLocCracker";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Here FILE_ID, PAGE_ID and SLOT_ID are at 1, 2 and 3. In the dump class, similar names
        /// are at 92, 14 and 15, so a constant from one class cannot index the other's rows.
        /// </summary>
        public const int FILE_ID_COLUMN_ID = 1;
        public const int PAGE_ID_COLUMN_ID = 2;
        public const int SLOT_ID_COLUMN_ID = 3;
    }

    /// <summary>
    /// Metadata for sys.fn_replgetcolidfrombitmap, a multi-statement function with a single result
    /// column.
    /// </summary>
    public static class SysFnReplgetcolidfrombitmapTraits
    {
        public const string FULL_NAME = "[sys].[fn_replgetcolidfrombitmap]";

        public const int ID = -94841804;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_replgetcolidfrombitmap";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// As the only column, COLID is at position 1, which is index 0 for a zero-based reader.
        /// </summary>
        public const int COLID_COLUMN_ID = 1;
    }

    /// <summary>
    /// Metadata for sys.fn_RowDumpCracker, a multi-statement function with eight result columns
    /// numbered 1 to 8.
    /// </summary>
    public static class SysFnRowDumpCrackerTraits
    {
        public const string FULL_NAME = "[sys].[fn_RowDumpCracker]";

        public const int ID = -898718929;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_RowDumpCracker";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// PARTITION_ID is position 1 here, while PARTITIONID_COLUMN_ID in the dump class is 17.
        /// Both the spelling and the position differ between the two classes.
        /// </summary>
        public const int PARTITION_ID_COLUMN_ID = 1;
        public const int COLNAME_COLUMN_ID = 2;
        public const int ISINROW_COLUMN_ID = 3;
        public const int ISSPARSE_COLUMN_ID = 4;
        public const int ISRECORDPREFIXCOMPRESSED_COLUMN_ID = 5;
        public const int ISSYMBOL_COLUMN_ID = 6;
        public const int PREFIXBYTES_COLUMN_ID = 7;
        public const int INROWLENGTH_COLUMN_ID = 8;
    }

    /// <summary>
    /// Metadata for sys.fn_servershareddrives, a multi-statement function with one result column,
    /// DRIVENAME, at position 1.
    /// </summary>
    public static class SysFnServershareddrivesTraits
    {
        public const string FULL_NAME = "[sys].[fn_servershareddrives]";

        public const int ID = -292273640;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_servershareddrives";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int DRIVENAME_COLUMN_ID = 1;
    }

    /// <summary>
    /// Metadata for sys.fn_sqlagent_job_history, a multi-statement function with 13 result columns
    /// numbered 1 to 13.
    /// </summary>
    public static class SysFnSqlagentJobHistoryTraits
    {
        public const string FULL_NAME = "[sys].[fn_sqlagent_job_history]";

        public const int ID = -998585937;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_sqlagent_job_history";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int INSTANCE_ID_COLUMN_ID = 1;
        /// <summary>
        /// JOB_ID is position 2 in this class, but position 1 in the jobs and jobsteps classes
        /// below. Use the constant from the class whose rows are being read.
        /// </summary>
        public const int JOB_ID_COLUMN_ID = 2;
        public const int STEP_ID_COLUMN_ID = 3;
        public const int SQL_MESSAGE_ID_COLUMN_ID = 4;
        public const int SQL_SEVERITY_COLUMN_ID = 5;
        public const int MESSAGE_COLUMN_ID = 6;
        public const int RUN_STATUS_COLUMN_ID = 7;
        /// <summary>
        /// RUN_DATE at 8, RUN_TIME at 9 and RUN_DURATION at 10 are three consecutive positions, so
        /// a zero-based reader finds them at indices 7, 8 and 9.
        /// </summary>
        public const int RUN_DATE_COLUMN_ID = 8;
        public const int RUN_TIME_COLUMN_ID = 9;
        public const int RUN_DURATION_COLUMN_ID = 10;
        public const int OPERATOR_ID_EMAILED_COLUMN_ID = 11;
        public const int OPERATOR_ID_PAGED_COLUMN_ID = 12;
        public const int RETRIES_ATTEMPTED_COLUMN_ID = 13;
    }

    /// <summary>
    /// Metadata for sys.fn_sqlagent_jobs, a multi-statement function with nine result columns;
    /// DATE_MODIFIED, at 9, is the last.
    /// </summary>
    public static class SysFnSqlagentJobsTraits
    {
        public const string FULL_NAME = "[sys].[fn_sqlagent_jobs]";

        public const int ID = -836572785;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_sqlagent_jobs";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int JOB_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int ENABLED_COLUMN_ID = 3;
        public const int DESCRIPTION_COLUMN_ID = 4;
        public const int START_STEP_ID_COLUMN_ID = 5;
        public const int NOTIFY_LEVEL_EVENTLOG_COLUMN_ID = 6;
        public const int DELETE_LEVEL_COLUMN_ID = 7;
        public const int DATE_CREATED_COLUMN_ID = 8;
        public const int DATE_MODIFIED_COLUMN_ID = 9;
    }

    /// <summary>
    /// Metadata for sys.fn_sqlagent_jobsteps_logs, a multi-statement function with four result
    /// columns.
    /// </summary>
    public static class SysFnSqlagentJobstepsLogsTraits
    {
        public const string FULL_NAME = "[sys].[fn_sqlagent_jobsteps_logs]";

        public const int ID = -921000736;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_sqlagent_jobsteps_logs";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int LOG_ID_COLUMN_ID = 1;
        public const int LOG_TEXT_COLUMN_ID = 2;
        public const int DATE_CREATED_COLUMN_ID = 3;
        /// <summary>
        /// STEP_UID is position 4 here and 25 in the jobsteps class, so the same name points to
        /// different positions in the two classes.
        /// </summary>
        public const int STEP_UID_COLUMN_ID = 4;
    }

    /// <summary>
    /// Metadata for sys.fn_sqlagent_jobsteps, a multi-statement function with 25 result columns
    /// numbered 1 to 25 without gaps.
    /// </summary>
    public static class SysFnSqlagentJobstepsTraits
    {
        public const string FULL_NAME = "[sys].[fn_sqlagent_jobsteps]";

        public const int ID = -474931775;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_sqlagent_jobsteps";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int JOB_ID_COLUMN_ID = 1;
        public const int STEP_ID_COLUMN_ID = 2;
        public const int STEP_NAME_COLUMN_ID = 3;
        public const int SUBSYSTEM_COLUMN_ID = 4;
        public const int COMMAND_COLUMN_ID = 5;
        public const int FLAGS_COLUMN_ID = 6;
        public const int ADDITIONAL_PARAMETERS_COLUMN_ID = 7;
        public const int CMDEXEC_SUCCESS_CODE_COLUMN_ID = 8;
        /// <summary>
        /// The on-success pair (action 9, step 10) and the on-fail pair (action 11, step 12) are
        /// adjacent, so each step ID sits one position after its action.
        /// </summary>
        public const int ON_SUCCESS_ACTION_COLUMN_ID = 9;
        public const int ON_SUCCESS_STEP_ID_COLUMN_ID = 10;
        public const int ON_FAIL_ACTION_COLUMN_ID = 11;
        public const int ON_FAIL_STEP_ID_COLUMN_ID = 12;
        public const int SERVER_COLUMN_ID = 13;
        public const int DATABASE_NAME_COLUMN_ID = 14;
        public const int DATABASE_USER_NAME_COLUMN_ID = 15;
        public const int RETRY_ATTEMPTS_COLUMN_ID = 16;
        public const int RETRY_INTERVAL_COLUMN_ID = 17;
        public const int OS_RUN_PRIORITY_COLUMN_ID = 18;
        public const int OUTPUT_FILE_NAME_COLUMN_ID = 19;
        /// <summary>
        /// The five LAST_RUN constants run from 20 to 24, followed by STEP_UID at 25, the final
        /// position.
        /// </summary>
        public const int LAST_RUN_OUTCOME_COLUMN_ID = 20;
        public const int LAST_RUN_DURATION_COLUMN_ID = 21;
        public const int LAST_RUN_RETRIES_COLUMN_ID = 22;
        public const int LAST_RUN_DATE_COLUMN_ID = 23;
        public const int LAST_RUN_TIME_COLUMN_ID = 24;
        public const int STEP_UID_COLUMN_ID = 25;
    }

    /// <summary>
    /// Metadata for sys.fn_sqlagent_subsystems, a multi-statement function with nine result columns
    /// at positions 1 to 9.
    /// </summary>
    public static class SysFnSqlagentSubsystemsTraits
    {
        public const string FULL_NAME = "[sys].[fn_sqlagent_subsystems]";

        public const int ID = -91301071;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_sqlagent_subsystems";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int SUBSYSTEM_ID_COLUMN_ID = 1;
        public const int SUBSYSTEM_COLUMN_ID = 2;
        public const int DESCRIPTION_ID_COLUMN_ID = 3;
        public const int SUBSYSTEM_DLL_COLUMN_ID = 4;
        public const int AGENT_EXE_COLUMN_ID = 5;
        public const int START_ENTRY_POINT_COLUMN_ID = 6;
        public const int EVENT_ENTRY_POINT_COLUMN_ID = 7;
        public const int STOP_ENTRY_POINT_COLUMN_ID = 8;
        public const int MAX_WORKER_THREADS_COLUMN_ID = 9;
    }

    /// <summary>
    /// Metadata for sys.fn_trace_geteventinfo, a multi-statement function with two result columns:
    /// EVENTID at 1 and COLUMNID at 2.
    /// </summary>
    public static class SysFnTraceGeteventinfoTraits
    {
        public const string FULL_NAME = "[sys].[fn_trace_geteventinfo]";

        public const int ID = -81646787;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_trace_geteventinfo";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int EVENTID_COLUMN_ID = 1;
        public const int COLUMNID_COLUMN_ID = 2;
    }

    /// <summary>
    /// Metadata for sys.fn_trace_getfilterinfo, a multi-statement function with four result
    /// columns. COLUMNID is at 1 here, not 2 as in the event-info class.
    /// </summary>
    public static class SysFnTraceGetfilterinfoTraits
    {
        public const string FULL_NAME = "[sys].[fn_trace_getfilterinfo]";

        public const int ID = -99011299;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_trace_getfilterinfo";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int COLUMNID_COLUMN_ID = 1;
        public const int LOGICAL_OPERATOR_COLUMN_ID = 2;
        public const int COMPARISON_OPERATOR_COLUMN_ID = 3;
        public const int VALUE_COLUMN_ID = 4;
    }

    /// <summary>
    /// Metadata for sys.fn_trace_getinfo, a multi-statement function with three result columns:
    /// TRACEID, PROPERTY and VALUE at positions 1 to 3.
    /// </summary>
    public static class SysFnTraceGetinfoTraits
    {
        public const string FULL_NAME = "[sys].[fn_trace_getinfo]";

        public const int ID = -905021835;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_trace_getinfo";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int TRACEID_COLUMN_ID = 1;
        public const int PROPERTY_COLUMN_ID = 2;
        public const int VALUE_COLUMN_ID = 3;
    }
}

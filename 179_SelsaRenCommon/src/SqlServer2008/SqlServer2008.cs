/*
 * Holds, as compile-time constants, the catalog identity and column layout of twenty-one SQL
 * Server dynamic management views and inline functions, one static class per object. Each class
 * gives the bracketed two-part name, a fixed integer ID, the schema and object name, a type code,
 * four boolean flags, and a 1-based ordinal for each listed column. The classes hold no state and
 * call nothing; callers read them to address these objects by name and their columns by position.
 * Because every value is a C# const, it is copied into consuming assemblies at compile time, so a
 * change here takes effect only after those assemblies are rebuilt.
 */
namespace SelsaRen.Common.SqlServer2008
{
    /// <summary>
    /// Layout of sys.dm_exec_requests, the widest object here, with ordinals 1 to 53. Several
    /// column names recur in SysDmExecSessionsTraits at other positions, so each ordinal is valid
    /// only against this object: STATUS is 4 here but 12 there.
    /// </summary>
    public static class SysDmExecRequestsTraits
    {
        /// <summary>
        /// FULL_NAME is SCHEMA and NAME, each wrapped in square brackets and joined by a dot, and
        /// the same holds in every class below, so renaming an object means changing all three
        /// strings together.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_exec_requests]";
        /// <summary>
        /// Fixed negative integer for this object; the 21 IDs in this namespace are all distinct
        /// from one another.
        /// </summary>
        public const int ID = -979629760;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_requests";
        /// <summary>
        /// "V" is the SQL Server object type code for a view and "IF" the code for an inline
        /// table-valued function; fifteen classes here carry "V" and six carry "IF".
        /// </summary>
        public const string TYPE = "V";
        /// <summary>
        /// These four flags are false in every class of this namespace, for views and inline
        /// functions alike, so they never tell the objects apart; TYPE is the only field here that
        /// does.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ordinals start at 1 and rise by one with no gaps through 53. A zero-based reader
        /// position is the ordinal minus one, so SESSION_ID would be read at position 0.
        /// </summary>
        public const int SESSION_ID_COLUMN_ID = 1;
        public const int REQUEST_ID_COLUMN_ID = 2;
        public const int START_TIME_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        public const int COMMAND_COLUMN_ID = 5;
        /// <summary>
        /// SQL_HANDLE and PLAN_HANDLE are the values SQL Server takes as input to dm_exec_sql_text
        /// and dm_exec_text_query_plan, whose layouts appear further down.
        /// </summary>
        public const int SQL_HANDLE_COLUMN_ID = 6;
        /// <summary>
        /// The two offsets bound the running statement inside the batch text named by SQL_HANDLE,
        /// so the three ordinals 6, 7 and 8 are read together.
        /// </summary>
        public const int STATEMENT_START_OFFSET_COLUMN_ID = 7;
        public const int STATEMENT_END_OFFSET_COLUMN_ID = 8;
        public const int PLAN_HANDLE_COLUMN_ID = 9;
        public const int DATABASE_ID_COLUMN_ID = 10;
        public const int USER_ID_COLUMN_ID = 11;
        public const int CONNECTION_ID_COLUMN_ID = 12;
        /// <summary>
        /// BLOCKING_SESSION_ID holds a session id from this same view, so a blocking chain is
        /// followed by matching it against SESSION_ID at ordinal 1.
        /// </summary>
        public const int BLOCKING_SESSION_ID_COLUMN_ID = 13;
        public const int WAIT_TYPE_COLUMN_ID = 14;
        public const int WAIT_TIME_COLUMN_ID = 15;
        public const int LAST_WAIT_TYPE_COLUMN_ID = 16;
        public const int WAIT_RESOURCE_COLUMN_ID = 17;
        public const int OPEN_TRANSACTION_COUNT_COLUMN_ID = 18;
        public const int OPEN_RESULTSET_COUNT_COLUMN_ID = 19;
        public const int TRANSACTION_ID_COLUMN_ID = 20;
        public const int CONTEXT_INFO_COLUMN_ID = 21;
        public const int PERCENT_COMPLETE_COLUMN_ID = 22;
        public const int ESTIMATED_COMPLETION_TIME_COLUMN_ID = 23;
        public const int CPU_TIME_COLUMN_ID = 24;
        public const int TOTAL_ELAPSED_TIME_COLUMN_ID = 25;
        public const int SCHEDULER_ID_COLUMN_ID = 26;
        public const int TASK_ADDRESS_COLUMN_ID = 27;
        public const int READS_COLUMN_ID = 28;
        public const int WRITES_COLUMN_ID = 29;
        public const int LOGICAL_READS_COLUMN_ID = 30;
        /// <summary>
        /// TEXT_SIZE through PREV_ERROR, ordinals 31 to 47, are the same seventeen settings in the
        /// same order as ordinals 25 to 41 of SysDmExecSessionsTraits, shifted by six: ARITHABORT
        /// is 36 here and 30 there, so a constant from one class cannot stand in for the other.
        /// </summary>
        public const int TEXT_SIZE_COLUMN_ID = 31;
        public const int LANGUAGE_COLUMN_ID = 32;
        public const int DATE_FORMAT_COLUMN_ID = 33;
        public const int DATE_FIRST_COLUMN_ID = 34;
        public const int QUOTED_IDENTIFIER_COLUMN_ID = 35;
        public const int ARITHABORT_COLUMN_ID = 36;
        public const int ANSI_NULL_DFLT_ON_COLUMN_ID = 37;
        public const int ANSI_DEFAULTS_COLUMN_ID = 38;
        public const int ANSI_WARNINGS_COLUMN_ID = 39;
        public const int ANSI_PADDING_COLUMN_ID = 40;
        public const int ANSI_NULLS_COLUMN_ID = 41;
        public const int CONCAT_NULL_YIELDS_NULL_COLUMN_ID = 42;
        public const int TRANSACTION_ISOLATION_LEVEL_COLUMN_ID = 43;
        public const int LOCK_TIMEOUT_COLUMN_ID = 44;
        public const int DEADLOCK_PRIORITY_COLUMN_ID = 45;
        public const int ROW_COUNT_COLUMN_ID = 46;
        public const int PREV_ERROR_COLUMN_ID = 47;
        public const int NEST_LEVEL_COLUMN_ID = 48;
        public const int GRANTED_QUERY_MEMORY_COLUMN_ID = 49;
        public const int EXECUTING_MANAGED_CODE_COLUMN_ID = 50;
        public const int GROUP_ID_COLUMN_ID = 51;
        public const int QUERY_HASH_COLUMN_ID = 52;
        public const int QUERY_PLAN_HASH_COLUMN_ID = 53;
    }

    /// <summary>
    /// Layout of sys.dm_exec_sessions, with ordinals 1 to 47. SESSION_ID is ordinal 1 here as in
    /// SysDmExecRequestsTraits and is the column the two views are joined on, but most other shared
    /// names sit elsewhere, for example CPU_TIME at 14 here and 24 in requests.
    /// </summary>
    public static class SysDmExecSessionsTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_sessions]";
        public const int ID = -651118071;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_sessions";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int SESSION_ID_COLUMN_ID = 1;
        public const int LOGIN_TIME_COLUMN_ID = 2;
        public const int HOST_NAME_COLUMN_ID = 3;
        public const int PROGRAM_NAME_COLUMN_ID = 4;
        public const int HOST_PROCESS_ID_COLUMN_ID = 5;
        public const int CLIENT_VERSION_COLUMN_ID = 6;
        public const int CLIENT_INTERFACE_NAME_COLUMN_ID = 7;
        public const int SECURITY_ID_COLUMN_ID = 8;
        public const int LOGIN_NAME_COLUMN_ID = 9;
        public const int NT_DOMAIN_COLUMN_ID = 10;
        public const int NT_USER_NAME_COLUMN_ID = 11;
        /// <summary>
        /// STATUS is 12 here; using SysDmExecRequestsTraits.STATUS_COLUMN_ID, which is 4, against
        /// this view would read PROGRAM_NAME instead.
        /// </summary>
        public const int STATUS_COLUMN_ID = 12;
        public const int CONTEXT_INFO_COLUMN_ID = 13;
        public const int CPU_TIME_COLUMN_ID = 14;
        public const int MEMORY_USAGE_COLUMN_ID = 15;
        public const int TOTAL_SCHEDULED_TIME_COLUMN_ID = 16;
        public const int TOTAL_ELAPSED_TIME_COLUMN_ID = 17;
        public const int ENDPOINT_ID_COLUMN_ID = 18;
        public const int LAST_REQUEST_START_TIME_COLUMN_ID = 19;
        public const int LAST_REQUEST_END_TIME_COLUMN_ID = 20;
        public const int READS_COLUMN_ID = 21;
        public const int WRITES_COLUMN_ID = 22;
        public const int LOGICAL_READS_COLUMN_ID = 23;
        public const int IS_USER_PROCESS_COLUMN_ID = 24;
        /// <summary>
        /// Start of the seventeen-column settings block that ends with PREV_ERROR at 41; the same
        /// block runs from 31 to 47 in SysDmExecRequestsTraits.
        /// </summary>
        public const int TEXT_SIZE_COLUMN_ID = 25;
        public const int LANGUAGE_COLUMN_ID = 26;
        public const int DATE_FORMAT_COLUMN_ID = 27;
        public const int DATE_FIRST_COLUMN_ID = 28;
        public const int QUOTED_IDENTIFIER_COLUMN_ID = 29;
        public const int ARITHABORT_COLUMN_ID = 30;
        public const int ANSI_NULL_DFLT_ON_COLUMN_ID = 31;
        public const int ANSI_DEFAULTS_COLUMN_ID = 32;
        public const int ANSI_WARNINGS_COLUMN_ID = 33;
        public const int ANSI_PADDING_COLUMN_ID = 34;
        public const int ANSI_NULLS_COLUMN_ID = 35;
        public const int CONCAT_NULL_YIELDS_NULL_COLUMN_ID = 36;
        public const int TRANSACTION_ISOLATION_LEVEL_COLUMN_ID = 37;
        public const int LOCK_TIMEOUT_COLUMN_ID = 38;
        public const int DEADLOCK_PRIORITY_COLUMN_ID = 39;
        public const int ROW_COUNT_COLUMN_ID = 40;
        public const int PREV_ERROR_COLUMN_ID = 41;
        /// <summary>
        /// Ordinals 42 to 47 have no counterpart in the requests layout except GROUP_ID, which is
        /// 47 here and 51 there.
        /// </summary>
        public const int ORIGINAL_SECURITY_ID_COLUMN_ID = 42;
        public const int ORIGINAL_LOGIN_NAME_COLUMN_ID = 43;
        public const int LAST_SUCCESSFUL_LOGON_COLUMN_ID = 44;
        public const int LAST_UNSUCCESSFUL_LOGON_COLUMN_ID = 45;
        public const int UNSUCCESSFUL_LOGONS_COLUMN_ID = 46;
        public const int GROUP_ID_COLUMN_ID = 47;
    }

    /// <summary>
    /// Layout of the inline function sys.dm_exec_sql_text, five columns. Ordinals 1 to 4 match
    /// SysDmExecTextQueryPlanTraits name for name; only ordinal 5 differs, TEXT here and QUERY_PLAN
    /// there.
    /// </summary>
    public static class SysDmExecSqlTextTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_sql_text]";
        public const int ID = -245973352;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_sql_text";
        /// <summary>
        /// As an inline table-valued function this object is invoked in a query with a
        /// parenthesised argument list rather than selected from by name alone.
        /// </summary>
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
    /// Layout of the inline function sys.dm_exec_text_query_plan; DBID, OBJECTID, NUMBER and
    /// ENCRYPTED keep ordinals 1 to 4 as in the sql_text layout, and QUERY_PLAN at 5 takes the
    /// place of TEXT.
    /// </summary>
    public static class SysDmExecTextQueryPlanTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_text_query_plan]";
        public const int ID = -759672739;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_text_query_plan";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int DBID_COLUMN_ID = 1;
        public const int OBJECTID_COLUMN_ID = 2;
        public const int NUMBER_COLUMN_ID = 3;
        public const int ENCRYPTED_COLUMN_ID = 4;
        public const int QUERY_PLAN_COLUMN_ID = 5;
    }

    /// <summary>
    /// Layout of sys.dm_exec_trigger_stats, ordinals 1 to 29. After nine identity and count
    /// columns, ordinals 10 to 29 form five groups of four in total, last, min, max order: worker
    /// time, physical reads, logical writes, logical reads and elapsed time.
    /// </summary>
    public static class SysDmExecTriggerStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_trigger_stats]";
        public const int ID = -244284919;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_trigger_stats";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int OBJECT_ID_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
        public const int TYPE_DESC_COLUMN_ID = 4;
        /// <summary>
        /// SQL_HANDLE and PLAN_HANDLE are 5 and 6 here, against 6 and 9 in SysDmExecRequestsTraits.
        /// </summary>
        public const int SQL_HANDLE_COLUMN_ID = 5;
        public const int PLAN_HANDLE_COLUMN_ID = 6;
        public const int CACHED_TIME_COLUMN_ID = 7;
        public const int LAST_EXECUTION_TIME_COLUMN_ID = 8;
        public const int EXECUTION_COUNT_COLUMN_ID = 9;
        /// <summary>
        /// Each group starts at 10 plus four times its position counted from zero, so elapsed time,
        /// the fifth group, starts at 10 + 4 × 4 = 26 and its MAX column is 26 + 3 = 29.
        /// </summary>
        public const int TOTAL_WORKER_TIME_COLUMN_ID = 10;
        public const int LAST_WORKER_TIME_COLUMN_ID = 11;
        public const int MIN_WORKER_TIME_COLUMN_ID = 12;
        public const int MAX_WORKER_TIME_COLUMN_ID = 13;
        public const int TOTAL_PHYSICAL_READS_COLUMN_ID = 14;
        public const int LAST_PHYSICAL_READS_COLUMN_ID = 15;
        public const int MIN_PHYSICAL_READS_COLUMN_ID = 16;
        public const int MAX_PHYSICAL_READS_COLUMN_ID = 17;
        public const int TOTAL_LOGICAL_WRITES_COLUMN_ID = 18;
        public const int LAST_LOGICAL_WRITES_COLUMN_ID = 19;
        public const int MIN_LOGICAL_WRITES_COLUMN_ID = 20;
        public const int MAX_LOGICAL_WRITES_COLUMN_ID = 21;
        public const int TOTAL_LOGICAL_READS_COLUMN_ID = 22;
        public const int LAST_LOGICAL_READS_COLUMN_ID = 23;
        public const int MIN_LOGICAL_READS_COLUMN_ID = 24;
        public const int MAX_LOGICAL_READS_COLUMN_ID = 25;
        public const int TOTAL_ELAPSED_TIME_COLUMN_ID = 26;
        public const int LAST_ELAPSED_TIME_COLUMN_ID = 27;
        public const int MIN_ELAPSED_TIME_COLUMN_ID = 28;
        public const int MAX_ELAPSED_TIME_COLUMN_ID = 29;
    }

    /// <summary>
    /// Layout of the inline function sys.dm_exec_xml_handles, ordinals 1 to 12, with SESSION_ID
    /// first as in the two exec views above.
    /// </summary>
    public static class SysDmExecXmlHandlesTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_xml_handles]";
        public const int ID = -803153672;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_xml_handles";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int SESSION_ID_COLUMN_ID = 1;
        public const int DOCUMENT_ID_COLUMN_ID = 2;
        public const int NAMESPACE_DOCUMENT_ID_COLUMN_ID = 3;
        /// <summary>
        /// SQL_HANDLE with the two offsets at 5 and 6 repeats the handle-and-offsets triple that
        /// SysDmExecRequestsTraits places at 6, 7 and 8.
        /// </summary>
        public const int SQL_HANDLE_COLUMN_ID = 4;
        public const int STATEMENT_START_OFFSET_COLUMN_ID = 5;
        public const int STATEMENT_END_OFFSET_COLUMN_ID = 6;
        public const int CREATION_TIME_COLUMN_ID = 7;
        public const int ORIGINAL_DOCUMENT_SIZE_BYTES_COLUMN_ID = 8;
        public const int ORIGINAL_NAMESPACE_DOCUMENT_SIZE_BYTES_COLUMN_ID = 9;
        public const int NUM_OPENXML_CALLS_COLUMN_ID = 10;
        public const int DORMANT_DURATION_MS_COLUMN_ID = 11;
        public const int ROW_COUNT_COLUMN_ID = 12;
    }

    /// <summary>
    /// Layout of sys.dm_filestream_file_io_handles, ordinals 1 to 10. Its handle columns reappear
    /// in SysDmFilestreamFileIoRequestsTraits at other positions: HANDLE_CONTEXT_ADDRESS is 1 here
    /// and 10 there, HANDLE_ID 4 and 7, FILESTREAM_TRANSACTION_ID 7 and 11.
    /// </summary>
    public static class SysDmFilestreamFileIoHandlesTraits
    {
        public const string FULL_NAME = "[sys].[dm_filestream_file_io_handles]";
        public const int ID = -544912451;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_filestream_file_io_handles";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int HANDLE_CONTEXT_ADDRESS_COLUMN_ID = 1;
        public const int CREATION_REQUEST_ID_COLUMN_ID = 2;
        public const int CREATION_IRP_ID_COLUMN_ID = 3;
        public const int HANDLE_ID_COLUMN_ID = 4;
        public const int CREATION_CLIENT_THREAD_ID_COLUMN_ID = 5;
        public const int CREATION_CLIENT_PROCESS_ID_COLUMN_ID = 6;
        public const int FILESTREAM_TRANSACTION_ID_COLUMN_ID = 7;
        public const int ACCESS_TYPE_COLUMN_ID = 8;
        public const int LOGICAL_PATH_COLUMN_ID = 9;
        public const int PHYSICAL_PATH_COLUMN_ID = 10;
    }

    /// <summary>
    /// Layout of sys.dm_filestream_file_io_requests, ordinals 1 to 11. The handle-related columns
    /// sit at 7, 10 and 11, so a join with the handles view must take each side's ordinal from its
    /// own class.
    /// </summary>
    public static class SysDmFilestreamFileIoRequestsTraits
    {
        public const string FULL_NAME = "[sys].[dm_filestream_file_io_requests]";
        public const int ID = -526177689;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_filestream_file_io_requests";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int REQUEST_CONTEXT_ADDRESS_COLUMN_ID = 1;
        public const int CURRENT_SPID_COLUMN_ID = 2;
        public const int REQUEST_TYPE_COLUMN_ID = 3;
        public const int REQUEST_STATE_COLUMN_ID = 4;
        public const int REQUEST_ID_COLUMN_ID = 5;
        public const int IRP_ID_COLUMN_ID = 6;
        public const int HANDLE_ID_COLUMN_ID = 7;
        public const int CLIENT_THREAD_ID_COLUMN_ID = 8;
        public const int CLIENT_PROCESS_ID_COLUMN_ID = 9;
        public const int HANDLE_CONTEXT_ADDRESS_COLUMN_ID = 10;
        public const int FILESTREAM_TRANSACTION_ID_COLUMN_ID = 11;
    }

    /// <summary>
    /// Layout of sys.dm_fts_active_catalogs, ordinals 1 to 16. DATABASE_ID at 1 and CATALOG_ID at 2
    /// hold the same ordinals as in the population and outstanding-batches layouts, while
    /// MEMORY_ADDRESS moves: 3 here, 4 in population, 5 in outstanding batches.
    /// </summary>
    public static class SysDmFtsActiveCatalogsTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_active_catalogs]";
        public const int ID = -529134704;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_active_catalogs";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int CATALOG_ID_COLUMN_ID = 2;
        public const int MEMORY_ADDRESS_COLUMN_ID = 3;
        public const int NAME_COLUMN_ID = 4;
        public const int IS_PAUSED_COLUMN_ID = 5;
        /// <summary>
        /// STATUS and STATUS_DESCRIPTION are adjacent, code then text, as are PREVIOUS_STATUS and
        /// its description at 8 and 9.
        /// </summary>
        public const int STATUS_COLUMN_ID = 6;
        public const int STATUS_DESCRIPTION_COLUMN_ID = 7;
        public const int PREVIOUS_STATUS_COLUMN_ID = 8;
        public const int PREVIOUS_STATUS_DESCRIPTION_COLUMN_ID = 9;
        public const int WORKER_COUNT_COLUMN_ID = 10;
        public const int ACTIVE_FTS_INDEX_COUNT_COLUMN_ID = 11;
        public const int AUTO_POPULATION_COUNT_COLUMN_ID = 12;
        public const int MANUAL_POPULATION_COUNT_COLUMN_ID = 13;
        public const int FULL_INCREMENTAL_POPULATION_COUNT_COLUMN_ID = 14;
        public const int ROW_COUNT_IN_THOUSANDS_COLUMN_ID = 15;
        public const int IS_IMPORTING_COLUMN_ID = 16;
    }

    /// <summary>
    /// Layout of sys.dm_fts_fdhosts, six columns with FDHOST_ID at ordinal 1.
    /// </summary>
    public static class SysDmFtsFdhostsTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_fdhosts]";
        public const int ID = -900213070;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_fdhosts";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int FDHOST_ID_COLUMN_ID = 1;
        public const int FDHOST_NAME_COLUMN_ID = 2;
        public const int FDHOST_PROCESS_ID_COLUMN_ID = 3;
        public const int FDHOST_TYPE_COLUMN_ID = 4;
        public const int MAX_THREAD_COLUMN_ID = 5;
        public const int BATCH_COUNT_COLUMN_ID = 6;
    }

    /// <summary>
    /// Layout of the inline function sys.dm_fts_index_keywords_by_document, five columns. Ordinals
    /// 1 to 3 match SysDmFtsIndexKeywordsTraits, but ordinal 4 is DOCUMENT_ID here and
    /// DOCUMENT_COUNT there.
    /// </summary>
    public static class SysDmFtsIndexKeywordsByDocumentTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_index_keywords_by_document]";
        public const int ID = -323699844;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_index_keywords_by_document";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int KEYWORD_COLUMN_ID = 1;
        public const int DISPLAY_TERM_COLUMN_ID = 2;
        public const int COLUMN_ID_COLUMN_ID = 3;
        public const int DOCUMENT_ID_COLUMN_ID = 4;
        public const int OCCURRENCE_COUNT_COLUMN_ID = 5;
    }

    /// <summary>
    /// Layout of the inline function sys.dm_fts_index_keywords, four columns; it has no ordinal 5,
    /// where the by-document layout keeps OCCURRENCE_COUNT.
    /// </summary>
    public static class SysDmFtsIndexKeywordsTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_index_keywords]";
        public const int ID = -813060674;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_index_keywords";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int KEYWORD_COLUMN_ID = 1;
        public const int DISPLAY_TERM_COLUMN_ID = 2;
        public const int COLUMN_ID_COLUMN_ID = 3;
        public const int DOCUMENT_COUNT_COLUMN_ID = 4;
    }

    /// <summary>
    /// Layout of sys.dm_fts_index_population, ordinals 1 to 19; DATABASE_ID, CATALOG_ID and
    /// TABLE_ID at 1 to 3 line up with SysDmFtsOutstandingBatchesTraits.
    /// </summary>
    public static class SysDmFtsIndexPopulationTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_index_population]";
        public const int ID = -596959306;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_index_population";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int CATALOG_ID_COLUMN_ID = 2;
        public const int TABLE_ID_COLUMN_ID = 3;
        public const int MEMORY_ADDRESS_COLUMN_ID = 4;
        /// <summary>
        /// Each code column here is followed by its description at the next ordinal: 5 and 6, 11
        /// and 12, 13 and 14, 16 and 17.
        /// </summary>
        public const int POPULATION_TYPE_COLUMN_ID = 5;
        public const int POPULATION_TYPE_DESCRIPTION_COLUMN_ID = 6;
        public const int IS_CLUSTERED_INDEX_SCAN_COLUMN_ID = 7;
        public const int RANGE_COUNT_COLUMN_ID = 8;
        public const int COMPLETED_RANGE_COUNT_COLUMN_ID = 9;
        public const int OUTSTANDING_BATCH_COUNT_COLUMN_ID = 10;
        public const int STATUS_COLUMN_ID = 11;
        public const int STATUS_DESCRIPTION_COLUMN_ID = 12;
        public const int COMPLETION_TYPE_COLUMN_ID = 13;
        public const int COMPLETION_TYPE_DESCRIPTION_COLUMN_ID = 14;
        public const int WORKER_COUNT_COLUMN_ID = 15;
        public const int QUEUED_POPULATION_TYPE_COLUMN_ID = 16;
        public const int QUEUED_POPULATION_TYPE_DESCRIPTION_COLUMN_ID = 17;
        public const int START_TIME_COLUMN_ID = 18;
        public const int INCREMENTAL_TIMESTAMP_COLUMN_ID = 19;
    }

    /// <summary>
    /// Layout of sys.dm_fts_memory_buffers, seven columns; POOL_ID at 1 matches POOL_ID at 1 in
    /// SysDmFtsMemoryPoolsTraits, with MEMORY_ADDRESS next at 2.
    /// </summary>
    public static class SysDmFtsMemoryBuffersTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_memory_buffers]";
        public const int ID = -599325421;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_memory_buffers";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int POOL_ID_COLUMN_ID = 1;
        public const int MEMORY_ADDRESS_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int IS_FREE_COLUMN_ID = 4;
        public const int ROW_COUNT_COLUMN_ID = 5;
        public const int BYTES_USED_COLUMN_ID = 6;
        public const int PERCENT_USED_COLUMN_ID = 7;
    }

    /// <summary>
    /// Layout of sys.dm_fts_memory_pools, five columns, with POOL_ID at ordinal 1.
    /// </summary>
    public static class SysDmFtsMemoryPoolsTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_memory_pools]";
        public const int ID = -231667132;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_memory_pools";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int POOL_ID_COLUMN_ID = 1;
        public const int BUFFER_SIZE_COLUMN_ID = 2;
        public const int MIN_BUFFER_LIMIT_COLUMN_ID = 3;
        public const int MAX_BUFFER_LIMIT_COLUMN_ID = 4;
        public const int BUFFER_COUNT_COLUMN_ID = 5;
    }

    /// <summary>
    /// Layout of sys.dm_fts_outstanding_batches, ordinals 1 to 13. Three address columns sit
    /// together at 5, 6 and 7, and RETRY_HINTS with its description at 10 and 11.
    /// </summary>
    public static class SysDmFtsOutstandingBatchesTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_outstanding_batches]";
        public const int ID = -968503520;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_outstanding_batches";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int CATALOG_ID_COLUMN_ID = 2;
        public const int TABLE_ID_COLUMN_ID = 3;
        public const int BATCH_ID_COLUMN_ID = 4;
        public const int MEMORY_ADDRESS_COLUMN_ID = 5;
        public const int CRAWL_MEMORY_ADDRESS_COLUMN_ID = 6;
        public const int MEMREGION_MEMORY_ADDRESS_COLUMN_ID = 7;
        public const int HR_BATCH_COLUMN_ID = 8;
        public const int IS_RETRY_BATCH_COLUMN_ID = 9;
        public const int RETRY_HINTS_COLUMN_ID = 10;
        public const int RETRY_HINTS_DESCRIPTION_COLUMN_ID = 11;
        public const int DOC_FAILED_COLUMN_ID = 12;
        public const int BATCH_TIMESTAMP_COLUMN_ID = 13;
    }

    /// <summary>
    /// Layout of the inline function sys.dm_fts_parser, eight columns, with KEYWORD at ordinal 1 as
    /// in the two keyword layouts.
    /// </summary>
    public static class SysDmFtsParserTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_parser]";
        public const int ID = -970703799;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_parser";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int KEYWORD_COLUMN_ID = 1;
        public const int GROUP_ID_COLUMN_ID = 2;
        public const int PHRASE_ID_COLUMN_ID = 3;
        public const int OCCURRENCE_COLUMN_ID = 4;
        public const int SPECIAL_TERM_COLUMN_ID = 5;
        public const int DISPLAY_TERM_COLUMN_ID = 6;
        public const int EXPANSION_TYPE_COLUMN_ID = 7;
        public const int SOURCE_TERM_COLUMN_ID = 8;
    }

    /// <summary>
    /// Layout of sys.dm_fts_population_ranges, six columns; MEMORY_ADDRESS is ordinal 1 here,
    /// unlike the other full-text layouts where it follows their identity columns.
    /// </summary>
    public static class SysDmFtsPopulationRangesTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_population_ranges]";
        public const int ID = -174643308;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_population_ranges";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int MEMORY_ADDRESS_COLUMN_ID = 1;
        public const int PARENT_MEMORY_ADDRESS_COLUMN_ID = 2;
        public const int IS_RETRY_COLUMN_ID = 3;
        public const int SESSION_ID_COLUMN_ID = 4;
        public const int PROCESSED_ROW_COUNT_COLUMN_ID = 5;
        public const int ERROR_COUNT_COLUMN_ID = 6;
    }

    /// <summary>
    /// Layout of sys.dm_io_backup_tapes, ordinals 1 to 18. Four code columns are each followed by a
    /// description at the next ordinal: STATUS 3 and 4, COMMAND 9 and 10, TAPE_OPERATION 15 and 16,
    /// MOUNT_REQUEST_TYPE 17 and 18.
    /// </summary>
    public static class SysDmIoBackupTapesTraits
    {
        public const string FULL_NAME = "[sys].[dm_io_backup_tapes]";
        public const int ID = -238938091;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_io_backup_tapes";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int PHYSICAL_DEVICE_NAME_COLUMN_ID = 1;
        public const int LOGICAL_DEVICE_NAME_COLUMN_ID = 2;
        public const int STATUS_COLUMN_ID = 3;
        public const int STATUS_DESC_COLUMN_ID = 4;
        public const int MOUNT_REQUEST_TIME_COLUMN_ID = 5;
        public const int MOUNT_EXPIRATION_TIME_COLUMN_ID = 6;
        public const int DATABASE_NAME_COLUMN_ID = 7;
        public const int SPID_COLUMN_ID = 8;
        public const int COMMAND_COLUMN_ID = 9;
        public const int COMMAND_DESC_COLUMN_ID = 10;
        public const int MEDIA_FAMILY_ID_COLUMN_ID = 11;
        public const int MEDIA_SET_NAME_COLUMN_ID = 12;
        public const int MEDIA_SET_GUID_COLUMN_ID = 13;
        public const int MEDIA_SEQUENCE_NUMBER_COLUMN_ID = 14;
        public const int TAPE_OPERATION_COLUMN_ID = 15;
        public const int TAPE_OPERATION_DESC_COLUMN_ID = 16;
        public const int MOUNT_REQUEST_TYPE_COLUMN_ID = 17;
        public const int MOUNT_REQUEST_TYPE_DESC_COLUMN_ID = 18;
    }

    /// <summary>
    /// Layout of sys.dm_io_cluster_shared_drives, the only single-column object here: DRIVENAME at
    /// ordinal 1 is both its first and last column.
    /// </summary>
    public static class SysDmIoClusterSharedDrivesTraits
    {
        public const string FULL_NAME = "[sys].[dm_io_cluster_shared_drives]";
        public const int ID = -112737190;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_io_cluster_shared_drives";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int DRIVENAME_COLUMN_ID = 1;
    }

    /// <summary>
    /// Layout of sys.dm_io_pending_io_requests, ordinals 1 to 9; four of them, at 1, 5, 6 and 7,
    /// are address columns.
    /// </summary>
    public static class SysDmIoPendingIoRequestsTraits
    {
        public const string FULL_NAME = "[sys].[dm_io_pending_io_requests]";
        public const int ID = -480947380;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_io_pending_io_requests";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int IO_COMPLETION_REQUEST_ADDRESS_COLUMN_ID = 1;
        public const int IO_TYPE_COLUMN_ID = 2;
        public const int IO_PENDING_MS_TICKS_COLUMN_ID = 3;
        public const int IO_PENDING_COLUMN_ID = 4;
        public const int IO_COMPLETION_ROUTINE_ADDRESS_COLUMN_ID = 5;
        public const int IO_USER_DATA_ADDRESS_COLUMN_ID = 6;
        public const int SCHEDULER_ADDRESS_COLUMN_ID = 7;
        public const int IO_HANDLE_COLUMN_ID = 8;
        public const int IO_OFFSET_COLUMN_ID = 9;
    }
}

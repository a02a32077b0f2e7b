/*
 * Holds compile-time descriptions of SQL Server system views and inline table-valued functions in
 * the sys schema, one static class per object. Each class starts with the same set of identity
 * constants: a bracketed full name, the schema, the bare name, an object id, a type code and four
 * boolean flags. An integer for each result column follows, numbered from 1 upward without gaps in
 * declaration order. No class has state or methods, so nothing needs to be called first. Callers
 * read the constants directly, and because they are const the values are copied into every
 * assembly that compiles against them.
 */
namespace SelsaRen.Common.SqlServer2019
{
	public static class SysDmColumnStoreObjectPoolTraits
	{
		/// <summary>
		/// Equals "[" + SCHEMA + "].[" + NAME + "]", here "[sys].[dm_column_store_object_pool]".
		/// The bracket quoting lets the text go into T-SQL as it stands. Nothing derives this
		/// string from the other two, so a change to SCHEMA or NAME must be made here by hand as
		/// well, in this and every other class.
		/// </summary>
		public const string FULL_NAME = "[sys].[dm_column_store_object_pool]";
		/// <summary>
		/// A fixed negative literal, as in every class here. Being const, it is inlined at each
		/// caller's compile time, so changing it only takes effect once every dependent assembly is
		/// rebuilt.
		/// </summary>
		public const int ID = -170786604;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_column_store_object_pool";
		/// <summary>
		/// Follows the sys.objects type-code convention, where V marks a view and IF an inline
		/// table-valued function. These are the only two codes used by the classes in this
		/// namespace.
		/// </summary>
		public const string TYPE = "V";
		/// <summary>
		/// All four flags are false in every class here, including those whose TYPE is IF. These
		/// flags alone therefore do not tell a view from a function; TYPE does.
		/// </summary>
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Column ids start at 1 and rise by one in declaration order. A zero-based ordinal, as
		/// data readers use, is the id minus one, so OBJECT_LOAD_TIME_COLUMN_ID 11 maps to ordinal
		/// 10. Adding a column in the middle means renumbering everything after it.
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int OBJECT_ID_COLUMN_ID = 2;
		public const int INDEX_ID_COLUMN_ID = 3;
		public const int PARTITION_NUMBER_COLUMN_ID = 4;
		public const int COLUMN_ID_COLUMN_ID = 5;
		public const int ROW_GROUP_ID_COLUMN_ID = 6;
		public const int OBJECT_TYPE_COLUMN_ID = 7;
		public const int OBJECT_TYPE_DESC_COLUMN_ID = 8;
		public const int ACCESS_COUNT_COLUMN_ID = 9;
		public const int MEMORY_USED_IN_BYTES_COLUMN_ID = 10;
		public const int OBJECT_LOAD_TIME_COLUMN_ID = 11;
	}

	/// <summary>
	/// TYPE IF marks an inline table-valued function, so a query invokes FULL_NAME with an argument
	/// list in parentheses rather than selecting from it bare. The four ids below number its result
	/// columns.
	/// </summary>
	public static class SysDmCryptographicProviderAlgorithmsTraits
	{
		public const string FULL_NAME = "[sys].[dm_cryptographic_provider_algorithms]";
		public const int ID = -187523193;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_cryptographic_provider_algorithms";
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ids are local to each class. ALGORITHM_TAG is 2 here but 5 in
		/// SysDmCryptographicProviderKeysTraits, and KEY_LENGTH is 4 here but 7 there. A column
		/// name never implies the same id across classes.
		/// </summary>
		public const int ALGORITHM_ID_COLUMN_ID = 1;
		public const int ALGORITHM_TAG_COLUMN_ID = 2;
		public const int KEY_TYPE_COLUMN_ID = 3;
		public const int KEY_LENGTH_COLUMN_ID = 4;
	}

	public static class SysDmCryptographicProviderKeysTraits
	{
		public const string FULL_NAME = "[sys].[dm_cryptographic_provider_keys]";
		public const int ID = -968697804;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_cryptographic_provider_keys";
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// The last four ids repeat the column names of SysDmCryptographicProviderAlgorithmsTraits
		/// in the same order, shifted up by three. For example, KEY_TYPE is 3 there and 6 here.
		/// </summary>
		public const int KEY_ID_COLUMN_ID = 1;
		public const int KEY_NAME_COLUMN_ID = 2;
		public const int KEY_THUMBPRINT_COLUMN_ID = 3;
		public const int ALGORITHM_ID_COLUMN_ID = 4;
		public const int ALGORITHM_TAG_COLUMN_ID = 5;
		public const int KEY_TYPE_COLUMN_ID = 6;
		public const int KEY_LENGTH_COLUMN_ID = 7;
	}

	public static class SysDmCryptographicProviderPropertiesTraits
	{
		public const string FULL_NAME = "[sys].[dm_cryptographic_provider_properties]";
		public const int ID = -438926401;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_cryptographic_provider_properties";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ids 7 to 14 form two runs of four, symmetric then asymmetric, each in the order support,
		/// persistance, export, import. The asymmetric id for a property is therefore the symmetric
		/// one plus four, e.g. export is 9 and 13.
		/// </summary>
		public const int PROVIDER_ID_COLUMN_ID = 1;
		public const int GUID_COLUMN_ID = 2;
		public const int PROVIDER_VERSION_COLUMN_ID = 3;
		public const int SQLCRYPT_VERSION_COLUMN_ID = 4;
		public const int FRIENDLY_NAME_COLUMN_ID = 5;
		public const int AUTHENTICATION_TYPE_COLUMN_ID = 6;
		public const int SYMMETRIC_KEY_SUPPORT_COLUMN_ID = 7;
		public const int SYMMETRIC_KEY_PERSISTANCE_COLUMN_ID = 8;
		public const int SYMMETRIC_KEY_EXPORT_COLUMN_ID = 9;
		public const int SYMMETRIC_KEY_IMPORT_COLUMN_ID = 10;
		public const int ASYMMETRIC_KEY_SUPPORT_COLUMN_ID = 11;
		public const int ASYMMETRIC_KEY_PERSISTANCE_COLUMN_ID = 12;
		public const int ASYMMETRIC_KEY_EXPORT_COLUMN_ID = 13;
		public const int ASYMMETRIC_KEY_IMPORT_COLUMN_ID = 14;
	}

	public static class SysDmCryptographicProviderSessionsTraits
	{
		public const string FULL_NAME = "[sys].[dm_cryptographic_provider_sessions]";
		public const int ID = -493793556;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_cryptographic_provider_sessions";
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// PROVIDER_ID holds position 1 here, as it does in
		/// SysDmCryptographicProviderPropertiesTraits. It is the one column name the two classes
		/// share at the same id.
		/// </summary>
		public const int PROVIDER_ID_COLUMN_ID = 1;
		public const int SESSION_HANDLE_COLUMN_ID = 2;
		public const int IDENTITY_COLUMN_ID = 3;
		public const int SPID_COLUMN_ID = 4;
	}

	public static class SysDmDatabaseEncryptionKeysTraits
	{
		public const string FULL_NAME = "[sys].[dm_database_encryption_keys]";
		public const int ID = -770418002;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_database_encryption_keys";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// DATABASE_ID is 1 in every class here that has a database id column. Dates follow as five
		/// consecutive ids, CREATE_DATE 3 through OPENED_DATE 7, so a range loop over 3..7 reads
		/// them all before KEY_ALGORITHM at 8.
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int ENCRYPTION_STATE_COLUMN_ID = 2;
		public const int CREATE_DATE_COLUMN_ID = 3;
		public const int REGENERATE_DATE_COLUMN_ID = 4;
		public const int MODIFY_DATE_COLUMN_ID = 5;
		public const int SET_DATE_COLUMN_ID = 6;
		public const int OPENED_DATE_COLUMN_ID = 7;
		public const int KEY_ALGORITHM_COLUMN_ID = 8;
		public const int KEY_LENGTH_COLUMN_ID = 9;
		public const int ENCRYPTOR_THUMBPRINT_COLUMN_ID = 10;
		public const int ENCRYPTOR_TYPE_COLUMN_ID = 11;
		public const int PERCENT_COMPLETE_COLUMN_ID = 12;
	}

	public static class SysDmDbColumnStoreRowGroupOperationalStatsTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_column_store_row_group_operational_stats]";
		public const int ID = -802879297;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_column_store_row_group_operational_stats";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// This class has neither the database id nor the column id columns of
		/// SysDmColumnStoreObjectPoolTraits. As a result OBJECT_ID is 1 instead of 2, and
		/// ROW_GROUP_ID is 4 instead of 6.
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int INDEX_ID_COLUMN_ID = 2;
		public const int PARTITION_NUMBER_COLUMN_ID = 3;
		public const int ROW_GROUP_ID_COLUMN_ID = 4;
		public const int INDEX_SCAN_COUNT_COLUMN_ID = 5;
		public const int SCAN_COUNT_COLUMN_ID = 6;
		public const int DELETE_BUFFER_SCAN_COUNT_COLUMN_ID = 7;
		/// <summary>
		/// Lock count, wait count and wait milliseconds take three consecutive ids, 8 to 10. This
		/// is the same count, wait-count, wait-ms order that SysDmDbIndexOperationalStatsTraits
		/// uses for row locks (28 to 30) and page locks (31 to 33).
		/// </summary>
		public const int ROW_GROUP_LOCK_COUNT_COLUMN_ID = 8;
		public const int ROW_GROUP_LOCK_WAIT_COUNT_COLUMN_ID = 9;
		public const int ROW_GROUP_LOCK_WAIT_IN_MS_COLUMN_ID = 10;
		public const int RETURNED_ROW_COUNT_COLUMN_ID = 11;
		public const int RETURNED_AGGREGATE_COUNT_COLUMN_ID = 12;
		public const int RETURNED_GROUP_COUNT_COLUMN_ID = 13;
	}

	public static class SysDmDbColumnStoreRowGroupPhysicalStatsTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_column_store_row_group_physical_stats]";
		public const int ID = -586;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_column_store_row_group_physical_stats";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// The first four ids, object through row group, match
		/// SysDmDbColumnStoreRowGroupOperationalStatsTraits position for position. Code that reads
		/// only those leading columns can therefore use either class's constants.
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int INDEX_ID_COLUMN_ID = 2;
		public const int PARTITION_NUMBER_COLUMN_ID = 3;
		public const int ROW_GROUP_ID_COLUMN_ID = 4;
		public const int DELTA_STORE_HOBT_ID_COLUMN_ID = 5;
		/// <summary>
		/// Each coded column here is directly followed by its _DESC text column, so the text id is
		/// the code id plus one. The pairs are STATE 6/7, TRIM_REASON 11/12 and
		/// TRANSITION_TO_COMPRESSED_STATE 13/14.
		/// </summary>
		public const int STATE_COLUMN_ID = 6;
		public const int STATE_DESC_COLUMN_ID = 7;
		public const int TOTAL_ROWS_COLUMN_ID = 8;
		public const int DELETED_ROWS_COLUMN_ID = 9;
		public const int SIZE_IN_BYTES_COLUMN_ID = 10;
		public const int TRIM_REASON_COLUMN_ID = 11;
		public const int TRIM_REASON_DESC_COLUMN_ID = 12;
		public const int TRANSITION_TO_COMPRESSED_STATE_COLUMN_ID = 13;
		public const int TRANSITION_TO_COMPRESSED_STATE_DESC_COLUMN_ID = 14;
		public const int HAS_VERTIPAQ_OPTIMIZATION_COLUMN_ID = 15;
		public const int GENERATION_COLUMN_ID = 16;
		public const int CREATED_TIME_COLUMN_ID = 17;
		public const int CLOSED_TIME_COLUMN_ID = 18;
	}

	public static class SysDmDbDatabasePageAllocationsTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_database_page_allocations]";
		public const int ID = -466280530;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_database_page_allocations";
		/// <summary>
		/// Another IF object, so its thirty result columns come back only when the function is
		/// called with arguments.
		/// </summary>
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int OBJECT_ID_COLUMN_ID = 2;
		public const int INDEX_ID_COLUMN_ID = 3;
		public const int PARTITION_ID_COLUMN_ID = 4;
		public const int ROWSET_ID_COLUMN_ID = 5;
		public const int ALLOCATION_UNIT_ID_COLUMN_ID = 6;
		/// <summary>
		/// Coded columns again sit one id before their _DESC partners: ALLOCATION_UNIT_TYPE 7/8,
		/// CLONE_STATE 10/11 and PAGE_TYPE 22/23.
		/// </summary>
		public const int ALLOCATION_UNIT_TYPE_COLUMN_ID = 7;
		public const int ALLOCATION_UNIT_TYPE_DESC_COLUMN_ID = 8;
		public const int DATA_CLONE_ID_COLUMN_ID = 9;
		public const int CLONE_STATE_COLUMN_ID = 10;
		public const int CLONE_STATE_DESC_COLUMN_ID = 11;
		/// <summary>
		/// Page addresses come as file-then-page pairs on adjacent ids: EXTENT 12/13,
		/// ALLOCATED_PAGE_IAM 14/15, ALLOCATED_PAGE 16/17, NEXT_PAGE 25/26 and PREVIOUS_PAGE 27/28.
		/// Each address is read from two columns, file id first.
		/// </summary>
		public const int EXTENT_FILE_ID_COLUMN_ID = 12;
		public const int EXTENT_PAGE_ID_COLUMN_ID = 13;
		public const int ALLOCATED_PAGE_IAM_FILE_ID_COLUMN_ID = 14;
		public const int ALLOCATED_PAGE_IAM_PAGE_ID_COLUMN_ID = 15;
		public const int ALLOCATED_PAGE_FILE_ID_COLUMN_ID = 16;
		public const int ALLOCATED_PAGE_PAGE_ID_COLUMN_ID = 17;
		public const int IS_ALLOCATED_COLUMN_ID = 18;
		public const int IS_IAM_PAGE_COLUMN_ID = 19;
		public const int IS_MIXED_PAGE_ALLOCATION_COLUMN_ID = 20;
		public const int PAGE_FREE_SPACE_PERCENT_COLUMN_ID = 21;
		public const int PAGE_TYPE_COLUMN_ID = 22;
		public const int PAGE_TYPE_DESC_COLUMN_ID = 23;
		public const int PAGE_LEVEL_COLUMN_ID = 24;
		public const int NEXT_PAGE_FILE_ID_COLUMN_ID = 25;
		public const int NEXT_PAGE_PAGE_ID_COLUMN_ID = 26;
		public const int PREVIOUS_PAGE_FILE_ID_COLUMN_ID = 27;
		public const int PREVIOUS_PAGE_PAGE_ID_COLUMN_ID = 28;
		public const int IS_PAGE_COMPRESSED_COLUMN_ID = 29;
		public const int HAS_GHOST_RECORDS_COLUMN_ID = 30;
	}

	public static class SysDmDbFileSpaceUsageTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_file_space_usage]";
		public const int ID = -277581021;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_file_space_usage";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int DATABASE_ID_COLUMN_ID = 1;
		/// <summary>
		/// DATABASE_ID 1 and FILE_ID 2 have the same ids here as in SysDmDbLogInfoTraits and
		/// SysDmDbMirroringAutoPageRepairTraits. Only FILE_ID's successor differs, being
		/// FILEGROUP_ID here but a VLF or page column there.
		/// </summary>
		public const int FILE_ID_COLUMN_ID = 2;
		public const int FILEGROUP_ID_COLUMN_ID = 3;
		public const int TOTAL_PAGE_COUNT_COLUMN_ID = 4;
		public const int ALLOCATED_EXTENT_PAGE_COUNT_COLUMN_ID = 5;
		public const int UNALLOCATED_EXTENT_PAGE_COUNT_COLUMN_ID = 6;
		public const int VERSION_STORE_RESERVED_PAGE_COUNT_COLUMN_ID = 7;
		public const int USER_OBJECT_RESERVED_PAGE_COUNT_COLUMN_ID = 8;
		public const int INTERNAL_OBJECT_RESERVED_PAGE_COUNT_COLUMN_ID = 9;
		public const int MIXED_EXTENT_PAGE_COUNT_COLUMN_ID = 10;
		public const int MODIFIED_EXTENT_PAGE_COUNT_COLUMN_ID = 11;
	}

	public static class SysDmDbFtsIndexPhysicalStatsTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_fts_index_physical_stats]";
		public const int ID = -103402673;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_fts_index_physical_stats";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// OBJECT_ID takes id 1 here, as in the column-store row-group classes and
		/// SysDmDbIncrementalStatsPropertiesTraits, because none of them lists a database id first.
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int FULLTEXT_INDEX_PAGE_COUNT_COLUMN_ID = 2;
		public const int KEYPHRASE_INDEX_PAGE_COUNT_COLUMN_ID = 3;
		public const int SIMILARITY_INDEX_PAGE_COUNT_COLUMN_ID = 4;
	}

	public static class SysDmDbIncrementalStatsPropertiesTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_incremental_stats_properties]";
		public const int ID = -280166929;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_incremental_stats_properties";
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int STATS_ID_COLUMN_ID = 2;
		/// <summary>
		/// PARTITION_NUMBER is third here, after OBJECT_ID and STATS_ID. The two index stats
		/// classes put DATABASE_ID first and have it fourth, so partition ids cannot be copied
		/// between these classes.
		/// </summary>
		public const int PARTITION_NUMBER_COLUMN_ID = 3;
		public const int LAST_UPDATED_COLUMN_ID = 4;
		public const int ROWS_COLUMN_ID = 5;
		public const int ROWS_SAMPLED_COLUMN_ID = 6;
		public const int STEPS_COLUMN_ID = 7;
		public const int UNFILTERED_ROWS_COLUMN_ID = 8;
		public const int MODIFICATION_COUNTER_COLUMN_ID = 9;
	}

	public static class SysDmDbIndexOperationalStatsTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_index_operational_stats]";
		public const int ID = -500638940;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_index_operational_stats";
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int OBJECT_ID_COLUMN_ID = 2;
		/// <summary>
		/// The first four ids (database, object, index, partition) match
		/// SysDmDbIndexPhysicalStatsTraits. HOBT_ID, however, is 5 here and 22 there, so any id
		/// past the shared prefix must come from the class actually queried.
		/// </summary>
		public const int INDEX_ID_COLUMN_ID = 3;
		public const int PARTITION_NUMBER_COLUMN_ID = 4;
		public const int HOBT_ID_COLUMN_ID = 5;
		/// <summary>
		/// Leaf and nonleaf counters run in parallel: insert, delete and update are 6 to 8 for leaf
		/// and 10 to 12 for nonleaf. LEAF_GHOST_COUNT at 9 sits between them and has no nonleaf
		/// partner. Allocation and page-merge counts then alternate leaf/nonleaf at 13/14 and
		/// 15/16.
		/// </summary>
		public const int LEAF_INSERT_COUNT_COLUMN_ID = 6;
		public const int LEAF_DELETE_COUNT_COLUMN_ID = 7;
		public const int LEAF_UPDATE_COUNT_COLUMN_ID = 8;
		public const int LEAF_GHOST_COUNT_COLUMN_ID = 9;
		public const int NONLEAF_INSERT_COUNT_COLUMN_ID = 10;
		public const int NONLEAF_DELETE_COUNT_COLUMN_ID = 11;
		public const int NONLEAF_UPDATE_COUNT_COLUMN_ID = 12;
		public const int LEAF_ALLOCATION_COUNT_COLUMN_ID = 13;
		public const int NONLEAF_ALLOCATION_COUNT_COLUMN_ID = 14;
		public const int LEAF_PAGE_MERGE_COUNT_COLUMN_ID = 15;
		public const int NONLEAF_PAGE_MERGE_COUNT_COLUMN_ID = 16;
		public const int RANGE_SCAN_COUNT_COLUMN_ID = 17;
		public const int SINGLETON_LOOKUP_COUNT_COLUMN_ID = 18;
		public const int FORWARDED_FETCH_COUNT_COLUMN_ID = 19;
		public const int LOB_FETCH_IN_PAGES_COLUMN_ID = 20;
		public const int LOB_FETCH_IN_BYTES_COLUMN_ID = 21;
		public const int LOB_ORPHAN_CREATE_COUNT_COLUMN_ID = 22;
		public const int LOB_ORPHAN_INSERT_COUNT_COLUMN_ID = 23;
		public const int ROW_OVERFLOW_FETCH_IN_PAGES_COLUMN_ID = 24;
		public const int ROW_OVERFLOW_FETCH_IN_BYTES_COLUMN_ID = 25;
		public const int COLUMN_VALUE_PUSH_OFF_ROW_COUNT_COLUMN_ID = 26;
		public const int COLUMN_VALUE_PULL_IN_ROW_COUNT_COLUMN_ID = 27;
		public const int ROW_LOCK_COUNT_COLUMN_ID = 28;
		public const int ROW_LOCK_WAIT_COUNT_COLUMN_ID = 29;
		public const int ROW_LOCK_WAIT_IN_MS_COLUMN_ID = 30;
		public const int PAGE_LOCK_COUNT_COLUMN_ID = 31;
		public const int PAGE_LOCK_WAIT_COUNT_COLUMN_ID = 32;
		public const int PAGE_LOCK_WAIT_IN_MS_COLUMN_ID = 33;
		public const int INDEX_LOCK_PROMOTION_ATTEMPT_COUNT_COLUMN_ID = 34;
		public const int INDEX_LOCK_PROMOTION_COUNT_COLUMN_ID = 35;
		/// <summary>
		/// Latch waits come as count-then-milliseconds pairs: page 36/37, page IO 38/39, tree page
		/// 40/41 and tree page IO 42/43. The milliseconds id is the count id plus one.
		/// </summary>
		public const int PAGE_LATCH_WAIT_COUNT_COLUMN_ID = 36;
		public const int PAGE_LATCH_WAIT_IN_MS_COLUMN_ID = 37;
		public const int PAGE_IO_LATCH_WAIT_COUNT_COLUMN_ID = 38;
		public const int PAGE_IO_LATCH_WAIT_IN_MS_COLUMN_ID = 39;
		public const int TREE_PAGE_LATCH_WAIT_COUNT_COLUMN_ID = 40;
		public const int TREE_PAGE_LATCH_WAIT_IN_MS_COLUMN_ID = 41;
		public const int TREE_PAGE_IO_LATCH_WAIT_COUNT_COLUMN_ID = 42;
		public const int TREE_PAGE_IO_LATCH_WAIT_IN_MS_COLUMN_ID = 43;
		public const int PAGE_COMPRESSION_ATTEMPT_COUNT_COLUMN_ID = 44;
		public const int PAGE_COMPRESSION_SUCCESS_COUNT_COLUMN_ID = 45;
		/// <summary>
		/// The last six ids are three inrow/offrow pairs, inrow first: VERSION_GENERATED 46/47,
		/// GHOST_VERSION 48/49 and INSERT_OVER_GHOST_VERSION 50/51. This makes 51 the highest
		/// column id in the namespace.
		/// </summary>
		public const int VERSION_GENERATED_INROW_COLUMN_ID = 46;
		public const int VERSION_GENERATED_OFFROW_COLUMN_ID = 47;
		public const int GHOST_VERSION_INROW_COLUMN_ID = 48;
		public const int GHOST_VERSION_OFFROW_COLUMN_ID = 49;
		public const int INSERT_OVER_GHOST_VERSION_INROW_COLUMN_ID = 50;
		public const int INSERT_OVER_GHOST_VERSION_OFFROW_COLUMN_ID = 51;
	}

	public static class SysDmDbIndexPhysicalStatsTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_index_physical_stats]";
		public const int ID = -333557461;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_index_physical_stats";
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int OBJECT_ID_COLUMN_ID = 2;
		public const int INDEX_ID_COLUMN_ID = 3;
		public const int PARTITION_NUMBER_COLUMN_ID = 4;
		public const int INDEX_TYPE_DESC_COLUMN_ID = 5;
		public const int ALLOC_UNIT_TYPE_DESC_COLUMN_ID = 6;
		public const int INDEX_DEPTH_COLUMN_ID = 7;
		public const int INDEX_LEVEL_COLUMN_ID = 8;
		public const int AVG_FRAGMENTATION_IN_PERCENT_COLUMN_ID = 9;
		public const int FRAGMENT_COUNT_COLUMN_ID = 10;
		public const int AVG_FRAGMENT_SIZE_IN_PAGES_COLUMN_ID = 11;
		public const int PAGE_COUNT_COLUMN_ID = 12;
		public const int AVG_PAGE_SPACE_USED_IN_PERCENT_COLUMN_ID = 13;
		public const int RECORD_COUNT_COLUMN_ID = 14;
		public const int GHOST_RECORD_COUNT_COLUMN_ID = 15;
		public const int VERSION_GHOST_RECORD_COUNT_COLUMN_ID = 16;
		/// <summary>
		/// Record sizes are three consecutive ids in the order min 17, max 18, avg 19.
		/// </summary>
		public const int MIN_RECORD_SIZE_IN_BYTES_COLUMN_ID = 17;
		public const int MAX_RECORD_SIZE_IN_BYTES_COLUMN_ID = 18;
		public const int AVG_RECORD_SIZE_IN_BYTES_COLUMN_ID = 19;
		public const int FORWARDED_RECORD_COUNT_COLUMN_ID = 20;
		public const int COMPRESSED_PAGE_COUNT_COLUMN_ID = 21;
		public const int HOBT_ID_COLUMN_ID = 22;
		/// <summary>
		/// The delete-buffer state code at 23 is followed by its text at 24. This is the same
		/// one-apart spacing used by the _DESC pairs in
		/// SysDmDbColumnStoreRowGroupPhysicalStatsTraits.
		/// </summary>
		public const int COLUMNSTORE_DELETE_BUFFER_STATE_COLUMN_ID = 23;
		public const int COLUMNSTORE_DELETE_BUFFER_STATE_DESC_COLUMN_ID = 24;
		public const int VERSION_RECORD_COUNT_COLUMN_ID = 25;
		public const int INROW_VERSION_RECORD_COUNT_COLUMN_ID = 26;
		public const int INROW_DIFF_VERSION_RECORD_COUNT_COLUMN_ID = 27;
		public const int TOTAL_INROW_VERSION_PAYLOAD_SIZE_IN_BYTES_COLUMN_ID = 28;
		public const int OFFROW_REGULAR_VERSION_RECORD_COUNT_COLUMN_ID = 29;
		public const int OFFROW_LONG_TERM_VERSION_RECORD_COUNT_COLUMN_ID = 30;
	}

	public static class SysDmDbIndexUsageStatsTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_index_usage_stats]";
		public const int ID = -334110873;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_index_usage_stats";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int OBJECT_ID_COLUMN_ID = 2;
		public const int INDEX_ID_COLUMN_ID = 3;
		/// <summary>
		/// Seek, scan, lookup and update appear in four blocks of four, always in that order: user
		/// counts 4 to 7, last user times 8 to 11, system counts 12 to 15 and last system times 16
		/// to 19. Each member of a kind is the user-count id plus 0, 4, 8 or 12. For example,
		/// USER_UPDATES 7 leads to LAST_SYSTEM_UPDATE 19.
		/// </summary>
		public const int USER_SEEKS_COLUMN_ID = 4;
		public const int USER_SCANS_COLUMN_ID = 5;
		public const int USER_LOOKUPS_COLUMN_ID = 6;
		public const int USER_UPDATES_COLUMN_ID = 7;
		public const int LAST_USER_SEEK_COLUMN_ID = 8;
		public const int LAST_USER_SCAN_COLUMN_ID = 9;
		public const int LAST_USER_LOOKUP_COLUMN_ID = 10;
		public const int LAST_USER_UPDATE_COLUMN_ID = 11;
		public const int SYSTEM_SEEKS_COLUMN_ID = 12;
		public const int SYSTEM_SCANS_COLUMN_ID = 13;
		public const int SYSTEM_LOOKUPS_COLUMN_ID = 14;
		public const int SYSTEM_UPDATES_COLUMN_ID = 15;
		public const int LAST_SYSTEM_SEEK_COLUMN_ID = 16;
		public const int LAST_SYSTEM_SCAN_COLUMN_ID = 17;
		public const int LAST_SYSTEM_LOOKUP_COLUMN_ID = 18;
		public const int LAST_SYSTEM_UPDATE_COLUMN_ID = 19;
	}

	public static class SysDmDbLogInfoTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_log_info]";
		public const int ID = -526971907;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_log_info";
		/// <summary>
		/// Of the three log classes, this one and SysDmDbLogStatsTraits are functions (IF), while
		/// SysDmDbLogSpaceUsageTraits is a view (V). Only the view is queried without an argument
		/// list.
		/// </summary>
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int FILE_ID_COLUMN_ID = 2;
		/// <summary>
		/// Every id after FILE_ID, from 3 through 11, belongs to a VLF_ column, so the VLF fields
		/// form one contiguous range.
		/// </summary>
		public const int VLF_BEGIN_OFFSET_COLUMN_ID = 3;
		public const int VLF_SIZE_MB_COLUMN_ID = 4;
		public const int VLF_SEQUENCE_NUMBER_COLUMN_ID = 5;
		public const int VLF_ACTIVE_COLUMN_ID = 6;
		public const int VLF_STATUS_COLUMN_ID = 7;
		public const int VLF_PARITY_COLUMN_ID = 8;
		public const int VLF_FIRST_LSN_COLUMN_ID = 9;
		public const int VLF_CREATE_LSN_COLUMN_ID = 10;
		public const int VLF_ENCRYPTOR_THUMBPRINT_COLUMN_ID = 11;
	}

	public static class SysDmDbLogSpaceUsageTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_log_space_usage]";
		public const int ID = -879924562;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_log_space_usage";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int DATABASE_ID_COLUMN_ID = 1;
		/// <summary>
		/// Five columns, with DATABASE_ID at 1 and the four measures at 2 to 5. This class has no
		/// FILE_ID, unlike SysDmDbLogInfoTraits, so id 2 means a different column here.
		/// </summary>
		public const int TOTAL_LOG_SIZE_IN_BYTES_COLUMN_ID = 2;
		public const int USED_LOG_SPACE_IN_BYTES_COLUMN_ID = 3;
		public const int USED_LOG_SPACE_IN_PERCENT_COLUMN_ID = 4;
		public const int LOG_SPACE_IN_BYTES_SINCE_LAST_BACKUP_COLUMN_ID = 5;
	}

	public static class SysDmDbLogStatsTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_log_stats]";
		public const int ID = -914610379;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_log_stats";
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int RECOVERY_MODEL_COLUMN_ID = 2;
		/// <summary>
		/// LSN columns are scattered rather than grouped: LOG_MIN_LSN 3, LOG_END_LSN 4,
		/// LOG_BACKUP_LSN 13, LOG_CHECKPOINT_LSN 15 and LOG_RECOVERY_LSN 17. Each must be fetched
		/// by its own constant, with no range covering them.
		/// </summary>
		public const int LOG_MIN_LSN_COLUMN_ID = 3;
		public const int LOG_END_LSN_COLUMN_ID = 4;
		public const int CURRENT_VLF_SEQUENCE_NUMBER_COLUMN_ID = 5;
		public const int CURRENT_VLF_SIZE_MB_COLUMN_ID = 6;
		public const int TOTAL_VLF_COUNT_COLUMN_ID = 7;
		public const int TOTAL_LOG_SIZE_MB_COLUMN_ID = 8;
		public const int ACTIVE_VLF_COUNT_COLUMN_ID = 9;
		public const int ACTIVE_LOG_SIZE_MB_COLUMN_ID = 10;
		public const int LOG_TRUNCATION_HOLDUP_REASON_COLUMN_ID = 11;
		public const int LOG_BACKUP_TIME_COLUMN_ID = 12;
		public const int LOG_BACKUP_LSN_COLUMN_ID = 13;
		public const int LOG_SINCE_LAST_LOG_BACKUP_MB_COLUMN_ID = 14;
		public const int LOG_CHECKPOINT_LSN_COLUMN_ID = 15;
		public const int LOG_SINCE_LAST_CHECKPOINT_MB_COLUMN_ID = 16;
		public const int LOG_RECOVERY_LSN_COLUMN_ID = 17;
		public const int LOG_RECOVERY_SIZE_MB_COLUMN_ID = 18;
		public const int RECOVERY_VLF_COUNT_COLUMN_ID = 19;
		public const int LOG_STATE_COLUMN_ID = 20;
	}

	public static class SysDmDbMirroringAutoPageRepairTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_mirroring_auto_page_repair]";
		public const int ID = -735915642;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_mirroring_auto_page_repair";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int DATABASE_ID_COLUMN_ID = 1;
		/// <summary>
		/// File and page ids at 2 and 3 sit one apart, file first. This matches the file/page pairs
		/// of SysDmDbDatabasePageAllocationsTraits, so the same two-column read applies.
		/// </summary>
		public const int FILE_ID_COLUMN_ID = 2;
		public const int PAGE_ID_COLUMN_ID = 3;
		public const int ERROR_TYPE_COLUMN_ID = 4;
		public const int PAGE_STATUS_COLUMN_ID = 5;
		public const int MODIFICATION_TIME_COLUMN_ID = 6;
	}
}

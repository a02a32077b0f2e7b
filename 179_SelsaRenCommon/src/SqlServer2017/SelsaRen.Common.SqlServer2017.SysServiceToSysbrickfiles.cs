/*
 * Holds name, identity and column-position constants for catalog objects in the sys schema, with
 * one static class per object, in alphabetical order of object name from
 * service_contract_message_usages to sysbrickfiles. Each class opens with the same header set
 * (FULL_NAME, ID, SCHEMA, NAME, TYPE and four IS_* flags), followed by one *_COLUMN_ID constant
 * per column, numbered from 1 in column order. Views carry TYPE "V", a negative ID and all four
 * flags false. System tables carry TYPE "S", a positive ID and all four flags true. There is no
 * logic and no mutable state: every member is a compile-time const, so callers read values
 * directly and no call order applies.
 */
namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Auto-generated traits for the [sys].[service_contract_message_usages] view.
	/// </summary>
	public static class SysServiceContractMessageUsagesTraits
	{
		/// <summary>
		/// FULL_NAME is the bracketed two-part name "[" + SCHEMA + "].[" + NAME + "]". Here SCHEMA
		/// "sys" and NAME "service_contract_message_usages" give the value shown. Nothing derives
		/// one string from the others, so an edit to any of the three must be made by hand in all
		/// of them.
		/// </summary>
		public const string FULL_NAME = "[sys].[service_contract_message_usages]";
		/// <summary>
		/// ID is the catalog object id and is negative, as for every view in this file. The system
		/// table classes further down use positive ids. Because this is a const, C# inlines it into
		/// any assembly compiled against it, so a changed value reaches such callers only after
		/// they are rebuilt.
		/// </summary>
		public const int ID = -443;
		public const string SCHEMA = "sys";
		public const string NAME = "service_contract_message_usages";
		/// <summary>
		/// TYPE is a one-letter object type code that must agree with the four flags after it. In
		/// every class here, "V" comes with all four flags false and "S" with all four true. A new
		/// view or table class should follow the same pairing.
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Each *_COLUMN_ID is a 1-based position in column order, so SERVICE_CONTRACT_ID is first
		/// and IS_SENT_BY_TARGET is fourth. A 0-based index for the same column is one less, so
		/// IS_SENT_BY_TARGET gives 3. The constant name is the column name uppercased, with
		/// _COLUMN_ID appended.
		/// </summary>
		public const int SERVICE_CONTRACT_ID_COLUMN_ID = 1;
		public const int MESSAGE_TYPE_ID_COLUMN_ID = 2;
		public const int IS_SENT_BY_INITIATOR_COLUMN_ID = 3;
		public const int IS_SENT_BY_TARGET_COLUMN_ID = 4;
	}

	/// <summary>
	/// Auto-generated traits for the [sys].[service_contract_usages] view.
	/// </summary>
	public static class SysServiceContractUsagesTraits
	{
		public const string FULL_NAME = "[sys].[service_contract_usages]";
		public const int ID = -445;
		public const string SCHEMA = "sys";
		public const string NAME = "service_contract_usages";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Only two columns are listed, so a third column would take position 3.
		/// SERVICE_CONTRACT_ID is 2 here, but it is 1 in SysServiceContractMessageUsagesTraits and
		/// 2 in SysServiceContractsTraits. A position is meaningful only with its own class and
		/// must never be reused across classes.
		/// </summary>
		public const int SERVICE_ID_COLUMN_ID = 1;
		public const int SERVICE_CONTRACT_ID_COLUMN_ID = 2;
	}

	/// <summary>
	/// Auto-generated traits for the [sys].[service_contracts] view.
	/// </summary>
	public static class SysServiceContractsTraits
	{
		public const string FULL_NAME = "[sys].[service_contracts]";
		public const int ID = -442;
		public const string SCHEMA = "sys";
		public const string NAME = "service_contracts";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// NAME_COLUMN_ID is the position of a column called name. It is unrelated to the NAME
		/// constant above, which holds the object name "service_contracts". The same split holds
		/// for TYPE versus TYPE_COLUMN_ID and ID versus ID_COLUMN_ID in later classes.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;
		public const int SERVICE_CONTRACT_ID_COLUMN_ID = 2;
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
	}

	/// <summary>
	/// Auto-generated traits for the [sys].[service_message_types] view.
	/// </summary>
	public static class SysServiceMessageTypesTraits
	{
		public const string FULL_NAME = "[sys].[service_message_types]";
		public const int ID = -441;
		public const string SCHEMA = "sys";
		public const string NAME = "service_message_types";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int NAME_COLUMN_ID = 1;
		public const int MESSAGE_TYPE_ID_COLUMN_ID = 2;
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
		/// <summary>
		/// VALIDATION and its _DESC companion sit side by side at 4 and 5. This
		/// coded-value-then-description pairing recurs throughout the file, so inserting a column
		/// between such a pair would shift the description's position as well as all later ones.
		/// </summary>
		public const int VALIDATION_COLUMN_ID = 4;
		public const int VALIDATION_DESC_COLUMN_ID = 5;
		/// <summary>
		/// XML_COLLECTION_ID is the last of six columns, so the class lists exactly six positions
		/// with no gaps.
		/// </summary>
		public const int XML_COLLECTION_ID_COLUMN_ID = 6;
	}

	/// <summary>
	/// Auto-generated traits for the [sys].[service_queue_usages] view.
	/// </summary>
	public static class SysServiceQueueUsagesTraits
	{
		public const string FULL_NAME = "[sys].[service_queue_usages]";
		public const int ID = -481;
		public const string SCHEMA = "sys";
		public const string NAME = "service_queue_usages";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// This class has the same two-column shape as SysServiceContractUsagesTraits: SERVICE_ID
		/// at 1, then the related id at 2. SERVICE_QUEUE_ID is 2 here but 4 in SysServicesTraits.
		/// </summary>
		public const int SERVICE_ID_COLUMN_ID = 1;
		public const int SERVICE_QUEUE_ID_COLUMN_ID = 2;
	}

	/// <summary>
	/// Auto-generated traits for the [sys].[service_queues] view.
	/// </summary>
	public static class SysServiceQueuesTraits
	{
		public const string FULL_NAME = "[sys].[service_queues]";
		public const int ID = -421;
		public const string SCHEMA = "sys";
		public const string NAME = "service_queues";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// The columns at positions 1 through 12, NAME to IS_SCHEMA_PUBLISHED, match
		/// SysSynonymsTraits name for name and position for position. The queue-specific columns
		/// begin at 13 with MAX_READERS. Code that reads those shared positions can treat the two
		/// classes alike only as long as both lists keep this order.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;
		public const int OBJECT_ID_COLUMN_ID = 2;
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
		public const int SCHEMA_ID_COLUMN_ID = 4;
		public const int PARENT_OBJECT_ID_COLUMN_ID = 5;
		public const int TYPE_COLUMN_ID = 6;
		public const int TYPE_DESC_COLUMN_ID = 7;
		public const int CREATE_DATE_COLUMN_ID = 8;
		public const int MODIFY_DATE_COLUMN_ID = 9;
		public const int IS_MS_SHIPPED_COLUMN_ID = 10;
		public const int IS_PUBLISHED_COLUMN_ID = 11;
		public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
		public const int MAX_READERS_COLUMN_ID = 13;
		public const int ACTIVATION_PROCEDURE_COLUMN_ID = 14;
		/// <summary>
		/// EXECUTE_AS_PRINCIPAL_ID is 15 here but 9 in SysSqlModulesTraits. Same-named columns take
		/// whatever position their own object gives them, so callers must use the constant from the
		/// matching class.
		/// </summary>
		public const int EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID = 15;
		public const int IS_ACTIVATION_ENABLED_COLUMN_ID = 16;
		public const int IS_RECEIVE_ENABLED_COLUMN_ID = 17;
		public const int IS_ENQUEUE_ENABLED_COLUMN_ID = 18;
		public const int IS_RETENTION_ENABLED_COLUMN_ID = 19;
		/// <summary>
		/// IS_POISON_MESSAGE_HANDLING_ENABLED closes the list at 20, which equals the column count
		/// for this view.
		/// </summary>
		public const int IS_POISON_MESSAGE_HANDLING_ENABLED_COLUMN_ID = 20;
	}

	/// <summary>
	/// Auto-generated traits for the [sys].[services] view.
	/// </summary>
	public static class SysServicesTraits
	{
		public const string FULL_NAME = "[sys].[services]";
		public const int ID = -444;
		public const string SCHEMA = "sys";
		public const string NAME = "services";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int NAME_COLUMN_ID = 1;
		/// <summary>
		/// SERVICE_ID is 2 here, after NAME, while both usage classes above put it at 1. The
		/// pattern of name first and id second also appears in SysServiceContractsTraits and
		/// SysServiceMessageTypesTraits.
		/// </summary>
		public const int SERVICE_ID_COLUMN_ID = 2;
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
		public const int SERVICE_QUEUE_ID_COLUMN_ID = 4;
	}

	/// <summary>
	/// Auto-generated traits for the [sys].[soap_endpoints] view.
	/// </summary>
	public static class SysSoapEndpointsTraits
	{
		public const string FULL_NAME = "[sys].[soap_endpoints]";
		public const int ID = -230;
		public const string SCHEMA = "sys";
		public const string NAME = "soap_endpoints";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int NAME_COLUMN_ID = 1;
		public const int ENDPOINT_ID_COLUMN_ID = 2;
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
		/// <summary>
		/// Each coded column here is followed directly by its _DESC column. PROTOCOL is 4 and 5,
		/// TYPE is 6 and 7, STATE is 8 and 9, and DEFAULT_RESULT_SCHEMA is 15 and 16.
		/// </summary>
		public const int PROTOCOL_COLUMN_ID = 4;
		public const int PROTOCOL_DESC_COLUMN_ID = 5;
		public const int TYPE_COLUMN_ID = 6;
		public const int TYPE_DESC_COLUMN_ID = 7;
		public const int STATE_COLUMN_ID = 8;
		public const int STATE_DESC_COLUMN_ID = 9;
		public const int IS_ADMIN_ENDPOINT_COLUMN_ID = 10;
		public const int IS_SQL_LANGUAGE_ENABLED_COLUMN_ID = 11;
		public const int WSDL_GENERATOR_PROCEDURE_COLUMN_ID = 12;
		public const int DEFAULT_DATABASE_COLUMN_ID = 13;
		public const int DEFAULT_NAMESPACE_COLUMN_ID = 14;
		public const int DEFAULT_RESULT_SCHEMA_COLUMN_ID = 15;
		public const int DEFAULT_RESULT_SCHEMA_DESC_COLUMN_ID = 16;
		public const int IS_XML_CHARSET_ENFORCED_COLUMN_ID = 17;
		public const int IS_SESSION_ENABLED_COLUMN_ID = 18;
		public const int SESSION_TIMEOUT_COLUMN_ID = 19;
		public const int LOGIN_TYPE_COLUMN_ID = 20;
		/// <summary>
		/// HEADER_LIMIT is the last of 21 columns, making this one of the wider views in the file.
		/// </summary>
		public const int HEADER_LIMIT_COLUMN_ID = 21;
	}

	/// <summary>
	/// Auto-generated traits for the [sys].[spatial_index_tessellations] view.
	/// </summary>
	public static class SysSpatialIndexTessellationsTraits
	{
		public const string FULL_NAME = "[sys].[spatial_index_tessellations]";
		public const int ID = -498;
		public const string SCHEMA = "sys";
		public const string NAME = "spatial_index_tessellations";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int INDEX_ID_COLUMN_ID = 2;
		public const int TESSELLATION_SCHEME_COLUMN_ID = 3;
		/// <summary>
		/// The four bounding-box columns run XMIN, YMIN, XMAX, YMAX at 4 to 7, so all minimums come
		/// before all maximums rather than being grouped per axis.
		/// </summary>
		public const int BOUNDING_BOX_XMIN_COLUMN_ID = 4;
		public const int BOUNDING_BOX_YMIN_COLUMN_ID = 5;
		public const int BOUNDING_BOX_XMAX_COLUMN_ID = 6;
		public const int BOUNDING_BOX_YMAX_COLUMN_ID = 7;
		/// <summary>
		/// Each grid level n takes two positions, its grid column at 6 + 2n and its _DESC column at
		/// 7 + 2n. For example, level 3 gives 12 and 13, and level 4 gives 14 and 15.
		/// CELLS_PER_OBJECT then follows at 16.
		/// </summary>
		public const int LEVEL_1_GRID_COLUMN_ID = 8;
		public const int LEVEL_1_GRID_DESC_COLUMN_ID = 9;
		public const int LEVEL_2_GRID_COLUMN_ID = 10;
		public const int LEVEL_2_GRID_DESC_COLUMN_ID = 11;
		public const int LEVEL_3_GRID_COLUMN_ID = 12;
		public const int LEVEL_3_GRID_DESC_COLUMN_ID = 13;
		public const int LEVEL_4_GRID_COLUMN_ID = 14;
		public const int LEVEL_4_GRID_DESC_COLUMN_ID = 15;
		public const int CELLS_PER_OBJECT_COLUMN_ID = 16;
	}

	/// <summary>
	/// Auto-generated traits for the [sys].[spatial_indexes] view.
	/// </summary>
	public static class SysSpatialIndexesTraits
	{
		public const string FULL_NAME = "[sys].[spatial_indexes]";
		public const int ID = -497;
		public const string SCHEMA = "sys";
		public const string NAME = "spatial_indexes";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		/// <summary>
		/// INDEX_ID is 3 here but 2 in SysSpatialIndexTessellationsTraits, because NAME sits at 2
		/// in this view. OBJECT_ID is 1 in both, so only that column can be matched by the same
		/// position across the two classes.
		/// </summary>
		public const int INDEX_ID_COLUMN_ID = 3;
		public const int TYPE_COLUMN_ID = 4;
		public const int TYPE_DESC_COLUMN_ID = 5;
		public const int IS_UNIQUE_COLUMN_ID = 6;
		public const int DATA_SPACE_ID_COLUMN_ID = 7;
		public const int IGNORE_DUP_KEY_COLUMN_ID = 8;
		public const int IS_PRIMARY_KEY_COLUMN_ID = 9;
		public const int IS_UNIQUE_CONSTRAINT_COLUMN_ID = 10;
		public const int FILL_FACTOR_COLUMN_ID = 11;
		public const int IS_PADDED_COLUMN_ID = 12;
		public const int IS_DISABLED_COLUMN_ID = 13;
		public const int IS_HYPOTHETICAL_COLUMN_ID = 14;
		public const int IS_IGNORED_IN_OPTIMIZATION_COLUMN_ID = 15;
		public const int ALLOW_ROW_LOCKS_COLUMN_ID = 16;
		public const int ALLOW_PAGE_LOCKS_COLUMN_ID = 17;
		/// <summary>
		/// The spatial-specific columns start at 18. TESSELLATION_SCHEME is 20 here, not the 3 it
		/// has in the tessellations view.
		/// </summary>
		public const int SPATIAL_INDEX_TYPE_COLUMN_ID = 18;
		public const int SPATIAL_INDEX_TYPE_DESC_COLUMN_ID = 19;
		public const int TESSELLATION_SCHEME_COLUMN_ID = 20;
		public const int HAS_FILTER_COLUMN_ID = 21;
		public const int FILTER_DEFINITION_COLUMN_ID = 22;
		/// <summary>
		/// AUTO_CREATED ends the list at 23 columns.
		/// </summary>
		public const int AUTO_CREATED_COLUMN_ID = 23;
	}

	/// <summary>
	/// Auto-generated traits for the [sys].[spatial_reference_systems] view.
	/// </summary>
	public static class SysSpatialReferenceSystemsTraits
	{
		public const string FULL_NAME = "[sys].[spatial_reference_systems]";
		public const int ID = -50028427;
		public const string SCHEMA = "sys";
		public const string NAME = "spatial_reference_systems";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// SPATIAL_REFERENCE_ID at 1 and AUTHORIZED_SPATIAL_REFERENCE_ID at 3 are separate columns
		/// with separate positions, with AUTHORITY_NAME between them.
		/// </summary>
		public const int SPATIAL_REFERENCE_ID_COLUMN_ID = 1;
		public const int AUTHORITY_NAME_COLUMN_ID = 2;
		public const int AUTHORIZED_SPATIAL_REFERENCE_ID_COLUMN_ID = 3;
		public const int WELL_KNOWN_TEXT_COLUMN_ID = 4;
		public const int UNIT_OF_MEASURE_COLUMN_ID = 5;
		public const int UNIT_CONVERSION_FACTOR_COLUMN_ID = 6;
	}

	/// <summary>
	/// Auto-generated traits for the [sys].[sql_dependencies] view.
	/// </summary>
	public static class SysSqlDependenciesTraits
	{
		public const string FULL_NAME = "[sys].[sql_dependencies]";
		public const int ID = -422;
		public const string SCHEMA = "sys";
		public const string NAME = "sql_dependencies";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// CLASS and CLASS_DESC take positions 1 and 2, following the coded-value-then-description
		/// pairing.
		/// </summary>
		public const int CLASS_COLUMN_ID = 1;
		public const int CLASS_DESC_COLUMN_ID = 2;
		public const int OBJECT_ID_COLUMN_ID = 3;
		/// <summary>
		/// COLUMN_ID_COLUMN_ID is the position, 4, of a column named column_id. The doubled wording
		/// comes straight from the naming rule of column name plus _COLUMN_ID, so renaming it to
		/// look tidier would break that rule.
		/// </summary>
		public const int COLUMN_ID_COLUMN_ID = 4;
		public const int REFERENCED_MAJOR_ID_COLUMN_ID = 5;
		/// <summary>
		/// REFERENCED_MINOR_ID is 6 here but 13 in SysSqlExpressionDependenciesTraits, even though
		/// the two views share several column names.
		/// </summary>
		public const int REFERENCED_MINOR_ID_COLUMN_ID = 6;
		public const int IS_SELECTED_COLUMN_ID = 7;
		public const int IS_UPDATED_COLUMN_ID = 8;
		public const int IS_SELECT_ALL_COLUMN_ID = 9;
	}

	/// <summary>
	/// Auto-generated traits for the [sys].[sql_expression_dependencies] view.
	/// </summary>
	public static class SysSqlExpressionDependenciesTraits
	{
		public const string FULL_NAME = "[sys].[sql_expression_dependencies]";
		public const int ID = -495;
		public const string SCHEMA = "sys";
		public const string NAME = "sql_expression_dependencies";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// The referencing columns come first (1 to 4), followed by IS_SCHEMA_BOUND_REFERENCE at 5.
		/// The referenced columns fill 6 to 13, with each CLASS and CLASS_DESC pair adjacent.
		/// </summary>
		public const int REFERENCING_ID_COLUMN_ID = 1;
		public const int REFERENCING_MINOR_ID_COLUMN_ID = 2;
		public const int REFERENCING_CLASS_COLUMN_ID = 3;
		public const int REFERENCING_CLASS_DESC_COLUMN_ID = 4;
		public const int IS_SCHEMA_BOUND_REFERENCE_COLUMN_ID = 5;
		public const int REFERENCED_CLASS_COLUMN_ID = 6;
		public const int REFERENCED_CLASS_DESC_COLUMN_ID = 7;
		public const int REFERENCED_SERVER_NAME_COLUMN_ID = 8;
		public const int REFERENCED_DATABASE_NAME_COLUMN_ID = 9;
		public const int REFERENCED_SCHEMA_NAME_COLUMN_ID = 10;
		public const int REFERENCED_ENTITY_NAME_COLUMN_ID = 11;
		public const int REFERENCED_ID_COLUMN_ID = 12;
		public const int REFERENCED_MINOR_ID_COLUMN_ID = 13;
		public const int IS_CALLER_DEPENDENT_COLUMN_ID = 14;
		/// <summary>
		/// IS_AMBIGUOUS is the last of 15 columns.
		/// </summary>
		public const int IS_AMBIGUOUS_COLUMN_ID = 15;
	}

	/// <summary>
	/// Auto-generated traits for the [sys].[sql_logins] view.
	/// </summary>
	public static class SysSqlLoginsTraits
	{
		public const string FULL_NAME = "[sys].[sql_logins]";
		public const int ID = -223;
		public const string SCHEMA = "sys";
		public const string NAME = "sql_logins";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// NAME, PRINCIPAL_ID, SID, TYPE, TYPE_DESC, IS_DISABLED, CREATE_DATE and MODIFY_DATE take
		/// 1 to 8. The login-specific columns follow from 9 up to 14.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;
		public const int PRINCIPAL_ID_COLUMN_ID = 2;
		public const int SID_COLUMN_ID = 3;
		public const int TYPE_COLUMN_ID = 4;
		public const int TYPE_DESC_COLUMN_ID = 5;
		public const int IS_DISABLED_COLUMN_ID = 6;
		public const int CREATE_DATE_COLUMN_ID = 7;
		public const int MODIFY_DATE_COLUMN_ID = 8;
		public const int DEFAULT_DATABASE_NAME_COLUMN_ID = 9;
		public const int DEFAULT_LANGUAGE_NAME_COLUMN_ID = 10;
		public const int CREDENTIAL_ID_COLUMN_ID = 11;
		public const int IS_POLICY_CHECKED_COLUMN_ID = 12;
		public const int IS_EXPIRATION_CHECKED_COLUMN_ID = 13;
		public const int PASSWORD_HASH_COLUMN_ID = 14;
	}

	/// <summary>
	/// Auto-generated traits for the [sys].[sql_modules] view.
	/// </summary>
	public static class SysSqlModulesTraits
	{
		public const string FULL_NAME = "[sys].[sql_modules]";
		public const int ID = -416;
		public const string SCHEMA = "sys";
		public const string NAME = "sql_modules";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int OBJECT_ID_COLUMN_ID = 1;
		/// <summary>
		/// DEFINITION is at 2, directly after OBJECT_ID. The eight columns from 3 to 10 are all
		/// named as settings or flags.
		/// </summary>
		public const int DEFINITION_COLUMN_ID = 2;
		public const int USES_ANSI_NULLS_COLUMN_ID = 3;
		public const int USES_QUOTED_IDENTIFIER_COLUMN_ID = 4;
		public const int IS_SCHEMA_BOUND_COLUMN_ID = 5;
		public const int USES_DATABASE_COLLATION_COLUMN_ID = 6;
		public const int IS_RECOMPILED_COLUMN_ID = 7;
		public const int NULL_ON_NULL_INPUT_COLUMN_ID = 8;
		public const int EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID = 9;
		public const int USES_NATIVE_COMPILATION_COLUMN_ID = 10;
	}

	/// <summary>
	/// Auto-generated traits for the [sys].[stats_columns] view.
	/// </summary>
	public static class SysStatsColumnsTraits
	{
		public const string FULL_NAME = "[sys].[stats_columns]";
		public const int ID = -403;
		public const string SCHEMA = "sys";
		public const string NAME = "stats_columns";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int STATS_ID_COLUMN_ID = 2;
		/// <summary>
		/// STATS_COLUMN_ID_COLUMN_ID follows the same naming rule as COLUMN_ID_COLUMN_ID. It is the
		/// position, 3, of a column named stats_column_id, while column_id itself is 4.
		/// </summary>
		public const int STATS_COLUMN_ID_COLUMN_ID = 3;
		public const int COLUMN_ID_COLUMN_ID = 4;
	}

	/// <summary>
	/// Auto-generated traits for the [sys].[stats] view.
	/// </summary>
	public static class SysStatsTraits
	{
		public const string FULL_NAME = "[sys].[stats]";
		public const int ID = -402;
		public const string SCHEMA = "sys";
		public const string NAME = "stats";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		/// <summary>
		/// STATS_ID is 3 here but 2 in SysStatsColumnsTraits, because this view puts NAME at 2.
		/// OBJECT_ID is 1 in both.
		/// </summary>
		public const int STATS_ID_COLUMN_ID = 3;
		public const int AUTO_CREATED_COLUMN_ID = 4;
		public const int USER_CREATED_COLUMN_ID = 5;
		public const int NO_RECOMPUTE_COLUMN_ID = 6;
		public const int HAS_FILTER_COLUMN_ID = 7;
		public const int FILTER_DEFINITION_COLUMN_ID = 8;
		public const int IS_TEMPORARY_COLUMN_ID = 9;
		/// <summary>
		/// IS_INCREMENTAL closes the list at 10 columns.
		/// </summary>
		public const int IS_INCREMENTAL_COLUMN_ID = 10;
	}

	/// <summary>
	/// Auto-generated traits for the [sys].[symmetric_keys] view.
	/// </summary>
	public static class SysSymmetricKeysTraits
	{
		public const string FULL_NAME = "[sys].[symmetric_keys]";
		public const int ID = -464;
		public const string SCHEMA = "sys";
		public const string NAME = "symmetric_keys";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int NAME_COLUMN_ID = 1;
		public const int PRINCIPAL_ID_COLUMN_ID = 2;
		/// <summary>
		/// SYMMETRIC_KEY_ID is 3, after NAME and PRINCIPAL_ID, rather than 2 as the id column is in
		/// SysServicesTraits.
		/// </summary>
		public const int SYMMETRIC_KEY_ID_COLUMN_ID = 3;
		public const int KEY_LENGTH_COLUMN_ID = 4;
		public const int KEY_ALGORITHM_COLUMN_ID = 5;
		public const int ALGORITHM_DESC_COLUMN_ID = 6;
		public const int CREATE_DATE_COLUMN_ID = 7;
		public const int MODIFY_DATE_COLUMN_ID = 8;
		public const int KEY_GUID_COLUMN_ID = 9;
		public const int KEY_THUMBPRINT_COLUMN_ID = 10;
		public const int PROVIDER_TYPE_COLUMN_ID = 11;
		public const int CRYPTOGRAPHIC_PROVIDER_GUID_COLUMN_ID = 12;
		/// <summary>
		/// The two CRYPTOGRAPHIC_PROVIDER columns close the list at 12 and 13.
		/// </summary>
		public const int CRYPTOGRAPHIC_PROVIDER_ALGID_COLUMN_ID = 13;
	}

	/// <summary>
	/// Auto-generated traits for the [sys].[synonyms] view.
	/// </summary>
	public static class SysSynonymsTraits
	{
		public const string FULL_NAME = "[sys].[synonyms]";
		public const int ID = -420;
		public const string SCHEMA = "sys";
		public const string NAME = "synonyms";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int NAME_COLUMN_ID = 1;
		public const int OBJECT_ID_COLUMN_ID = 2;
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
		public const int SCHEMA_ID_COLUMN_ID = 4;
		public const int PARENT_OBJECT_ID_COLUMN_ID = 5;
		public const int TYPE_COLUMN_ID = 6;
		public const int TYPE_DESC_COLUMN_ID = 7;
		public const int CREATE_DATE_COLUMN_ID = 8;
		public const int MODIFY_DATE_COLUMN_ID = 9;
		public const int IS_MS_SHIPPED_COLUMN_ID = 10;
		public const int IS_PUBLISHED_COLUMN_ID = 11;
		public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
		/// <summary>
		/// BASE_OBJECT_NAME at 13 is the only column past the twelve shared with
		/// SysServiceQueuesTraits.
		/// </summary>
		public const int BASE_OBJECT_NAME_COLUMN_ID = 13;
	}

	/// <summary>
	/// Auto-generated traits for the [sys].[sysallocunits] system table.
	/// </summary>
	public static class SysSysallocunitsTraits
	{
		public const string FULL_NAME = "[sys].[sysallocunits]";
		/// <summary>
		/// This is the first system table class in the file: ID is positive, TYPE is "S", and all
		/// four flags are true, unlike every view above it.
		/// </summary>
		public const int ID = 7;
		public const string SCHEMA = "sys";
		public const string NAME = "sysallocunits";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int AUID_COLUMN_ID = 1;
		public const int TYPE_COLUMN_ID = 2;
		public const int OWNERID_COLUMN_ID = 3;
		public const int STATUS_COLUMN_ID = 4;
		public const int FGID_COLUMN_ID = 5;
		public const int PGFIRST_COLUMN_ID = 6;
		public const int PGROOT_COLUMN_ID = 7;
		public const int PGFIRSTIAM_COLUMN_ID = 8;
		public const int PCUSED_COLUMN_ID = 9;
		public const int PCDATA_COLUMN_ID = 10;
		/// <summary>
		/// PCRESERVED ends the list at 11 columns.
		/// </summary>
		public const int PCRESERVED_COLUMN_ID = 11;
	}

	/// <summary>
	/// Auto-generated traits for the [sys].[sysaltfiles] view.
	/// </summary>
	public static class SysSysaltfilesTraits
	{
		/// <summary>
		/// This object is a view despite its sys-prefixed name: TYPE is "V", ID is negative and
		/// every flag is false. The TYPE and flags, not the name, tell views from system tables in
		/// this file.
		/// </summary>
		public const string FULL_NAME = "[sys].[sysaltfiles]";
		public const int ID = -192;
		public const string SCHEMA = "sys";
		public const string NAME = "sysaltfiles";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int FILEID_COLUMN_ID = 1;
		public const int GROUPID_COLUMN_ID = 2;
		public const int SIZE_COLUMN_ID = 3;
		public const int MAXSIZE_COLUMN_ID = 4;
		public const int GROWTH_COLUMN_ID = 5;
		public const int STATUS_COLUMN_ID = 6;
		public const int PERF_COLUMN_ID = 7;
		public const int DBID_COLUMN_ID = 8;
		public const int NAME_COLUMN_ID = 9;
		/// <summary>
		/// NAME is 9 and FILENAME is 10, so here the name column comes near the end rather than
		/// first.
		/// </summary>
		public const int FILENAME_COLUMN_ID = 10;
	}

	/// <summary>
	/// Auto-generated traits for the [sys].[sysasymkeys] system table.
	/// </summary>
	public static class SysSysasymkeysTraits
	{
		public const string FULL_NAME = "[sys].[sysasymkeys]";
		/// <summary>
		/// ID holds the object id 95, while ID_COLUMN_ID below is the position, 1, of a column
		/// named id. The two must not be confused when looking up a column.
		/// </summary>
		public const int ID = 95;
		public const string SCHEMA = "sys";
		public const string NAME = "sysasymkeys";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int THUMBPRINT_COLUMN_ID = 3;
		public const int BITLENGTH_COLUMN_ID = 4;
		public const int ALGORITHM_COLUMN_ID = 5;
		public const int MODIFIED_COLUMN_ID = 6;
		public const int PKEY_COLUMN_ID = 7;
		public const int ENCRTYPE_COLUMN_ID = 8;
		public const int PUKEY_COLUMN_ID = 9;
	}

	/// <summary>
	/// Auto-generated traits for the [sys].[sysaudacts] system table.
	/// </summary>
	public static class SysSysaudactsTraits
	{
		public const string FULL_NAME = "[sys].[sysaudacts]";
		public const int ID = 59;
		public const string SCHEMA = "sys";
		public const string NAME = "sysaudacts";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int CLASS_COLUMN_ID = 1;
		public const int ID_COLUMN_ID = 2;
		public const int SUBID_COLUMN_ID = 3;
		public const int GRANTEE_COLUMN_ID = 4;
		public const int AUDIT_SPEC_ID_COLUMN_ID = 5;
		public const int TYPE_COLUMN_ID = 6;
		/// <summary>
		/// STATE ends the list at 7 columns.
		/// </summary>
		public const int STATE_COLUMN_ID = 7;
	}

	/// <summary>
	/// Auto-generated traits for the [sys].[sysbinobjs] system table.
	/// </summary>
	public static class SysSysbinobjsTraits
	{
		public const string FULL_NAME = "[sys].[sysbinobjs]";
		public const int ID = 58;
		public const string SCHEMA = "sys";
		public const string NAME = "sysbinobjs";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int CLASS_COLUMN_ID = 1;
		public const int ID_COLUMN_ID = 2;
		public const int NSID_COLUMN_ID = 3;
		/// <summary>
		/// NAME is 4 here and also 4 in SysSysbinsubobjsTraits, and STATUS is 5 in both. CLASS is 1
		/// in both, but the second column differs: ID here versus IDMAJOR there.
		/// </summary>
		public const int NAME_COLUMN_ID = 4;
		public const int STATUS_COLUMN_ID = 5;
		public const int TYPE_COLUMN_ID = 6;
		public const int INTPROP_COLUMN_ID = 7;
		public const int CREATED_COLUMN_ID = 8;
		public const int MODIFIED_COLUMN_ID = 9;
	}

	/// <summary>
	/// Auto-generated traits for the [sys].[sysbinsubobjs] system table.
	/// </summary>
	public static class SysSysbinsubobjsTraits
	{
		public const string FULL_NAME = "[sys].[sysbinsubobjs]";
		public const int ID = 97;
		public const string SCHEMA = "sys";
		public const string NAME = "sysbinsubobjs";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int CLASS_COLUMN_ID = 1;
		public const int IDMAJOR_COLUMN_ID = 2;
		public const int SUBID_COLUMN_ID = 3;
		public const int NAME_COLUMN_ID = 4;
		public const int STATUS_COLUMN_ID = 5;
		/// <summary>
		/// INTPROP is 6 here but 7 in SysSysbinobjsTraits, because that table adds a TYPE column at
		/// 6.
		/// </summary>
		public const int INTPROP_COLUMN_ID = 6;
	}

	/// <summary>
	/// Auto-generated traits for the [sys].[sysbrickfiles] system table.
	/// </summary>
	public static class SysSysbrickfilesTraits
	{
		public const string FULL_NAME = "[sys].[sysbrickfiles]";
		/// <summary>
		/// This table has the widest column list in the file. Its ID, TYPE and flags follow the
		/// same system table pairing as the other "S" classes.
		/// </summary>
		public const int ID = 22;
		public const string SCHEMA = "sys";
		public const string NAME = "sysbrickfiles";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int BRICKID_COLUMN_ID = 1;
		public const int DBID_COLUMN_ID = 2;
		public const int PRUID_COLUMN_ID = 3;
		public const int FILEID_COLUMN_ID = 4;
		public const int GRPID_COLUMN_ID = 5;
		public const int STATUS_COLUMN_ID = 6;
		public const int FILETYPE_COLUMN_ID = 7;
		public const int FILESTATE_COLUMN_ID = 8;
		public const int SIZE_COLUMN_ID = 9;
		public const int MAXSIZE_COLUMN_ID = 10;
		public const int GROWTH_COLUMN_ID = 11;
		public const int LNAME_COLUMN_ID = 12;
		public const int PNAME_COLUMN_ID = 13;
		public const int CREATELSN_COLUMN_ID = 14;
		public const int DROPLSN_COLUMN_ID = 15;
		public const int FILEGUID_COLUMN_ID = 16;
		public const int INTERNALSTATUS_COLUMN_ID = 17;
		public const int READONLYLSN_COLUMN_ID = 18;
		public const int READWRITELSN_COLUMN_ID = 19;
		public const int READONLYBASELSN_COLUMN_ID = 20;
		public const int FIRSTUPDATELSN_COLUMN_ID = 21;
		public const int LASTUPDATELSN_COLUMN_ID = 22;
		public const int BACKUPLSN_COLUMN_ID = 23;
		public const int DIFFBASELSN_COLUMN_ID = 24;
		public const int DIFFBASEGUID_COLUMN_ID = 25;
		public const int DIFFBASETIME_COLUMN_ID = 26;
		public const int DIFFBASESECLSN_COLUMN_ID = 27;
		public const int REDOSTARTLSN_COLUMN_ID = 28;
		public const int REDOTARGETLSN_COLUMN_ID = 29;
		public const int FORKGUID_COLUMN_ID = 30;
		public const int FORKLSN_COLUMN_ID = 31;
		public const int FORKVC_COLUMN_ID = 32;
		/// <summary>
		/// REDOSTARTFORKGUID is the last of 33 columns, so the list runs from 1 to 33 without gaps.
		/// A column inserted anywhere in this list shifts every later position by one.
		/// </summary>
		public const int REDOSTARTFORKGUID_COLUMN_ID = 33;
	}
}

/*
 * Lists SQL Server 2012 system objects in the sys schema, with one static class of constants for
 * each view or table-valued function. Each class gives the bracket-quoted full name, the schema,
 * the bare name, an integer ID, a type code and four boolean flags. After these, each class has
 * one constant per output column holding that column's 1-based position. Nothing here runs code or
 * holds state: other code reads these values to name objects in SQL and to pick result columns by
 * position. Every member is a C# const, so its value is copied into each compiled caller, and an
 * edit takes effect there only after that caller is rebuilt.
 */
namespace SelsaRen.Common.SqlServer2012
{
	#region Objects
	/// <summary>
	/// Traits for the trace filter function. Its four column ordinals run 1 through 4 with no gaps,
	/// as in every class here, so the highest ordinal in a class is also its column count.
	/// </summary>
	public static class SysFnTraceGetfilterinfoTraits
	{
		/// <summary>
		/// FULL_NAME is SCHEMA and NAME, each wrapped in square brackets and joined by a dot: "sys"
		/// and "fn_trace_getfilterinfo" give "[sys].[fn_trace_getfilterinfo]". Editing one of the
		/// three without the other two leaves them disagreeing, and nothing here checks that they
		/// match.
		/// </summary>
		public const string FULL_NAME = "[sys].[fn_trace_getfilterinfo]";
		/// <summary>
		/// ID is a fixed negative integer, kept exactly as written. Nothing derives it from the
		/// name, so code that matches objects by ID must use this exact value.
		/// </summary>
		public const int ID = -99011299;
		public const string SCHEMA = "sys";
		public const string NAME = "fn_trace_getfilterinfo";
		/// <summary>
		/// TYPE uses the SQL Server object type codes: "TF" is a table-valued function, "IF" an
		/// inline table-valued function and "V" a view. Among these classes it is the only member
		/// whose value tells a view from a function.
		/// </summary>
		public const string TYPE = "TF";
		/// <summary>
		/// The four IS_ flags are false in every class in this namespace block, so a check on these
		/// flags alone treats all of these objects the same way.
		/// </summary>
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Each column constant is the column's name with _COLUMN_ID appended, and it holds the
		/// column's 1-based ordinal. With a zero-based reader, subtract one: VALUE_COLUMN_ID 4
		/// becomes ordinal 3.
		/// </summary>
		public const int COLUMNID_COLUMN_ID = 1;
		public const int LOGICAL_OPERATOR_COLUMN_ID = 2;
		public const int COMPARISON_OPERATOR_COLUMN_ID = 3;
		public const int VALUE_COLUMN_ID = 4;
	}

	/// <summary>
	/// Traits for the trace information function. It has three columns, TRACEID through VALUE at
	/// ordinals 1 to 3, and like the filter function above it has TYPE "TF".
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
		/// <summary>
		/// These ordinals are positions in the object's own column list. They match a result set
		/// only when its columns come back in that same order, as with SELECT *.
		/// </summary>
		public const int TRACEID_COLUMN_ID = 1;
		public const int PROPERTY_COLUMN_ID = 2;
		public const int VALUE_COLUMN_ID = 3;
	}

	/// <summary>
	/// Traits for the trace table function. Its TYPE is "IF", while the two trace functions above
	/// are "TF", so code that branches on TYPE puts it on a different path from them.
	/// </summary>
	public static class SysFnTraceGettableTraits
	{
		public const string FULL_NAME = "[sys].[fn_trace_gettable]";
		public const int ID = -718311503;
		public const string SCHEMA = "sys";
		public const string NAME = "fn_trace_gettable";
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Sixty-six consecutive ordinals follow, from TEXTDATA at 1 to GROUPID at 66. Inserting a
		/// constant in the middle means renumbering every later one to keep the sequence gap-free
		/// and in step with the object.
		/// </summary>
		public const int TEXTDATA_COLUMN_ID = 1;
		public const int BINARYDATA_COLUMN_ID = 2;
		public const int DATABASEID_COLUMN_ID = 3;
		public const int TRANSACTIONID_COLUMN_ID = 4;
		public const int LINENUMBER_COLUMN_ID = 5;
		public const int NTUSERNAME_COLUMN_ID = 6;
		public const int NTDOMAINNAME_COLUMN_ID = 7;
		public const int HOSTNAME_COLUMN_ID = 8;
		public const int CLIENTPROCESSID_COLUMN_ID = 9;
		public const int APPLICATIONNAME_COLUMN_ID = 10;
		public const int LOGINNAME_COLUMN_ID = 11;
		public const int SPID_COLUMN_ID = 12;
		public const int DURATION_COLUMN_ID = 13;
		public const int STARTTIME_COLUMN_ID = 14;
		public const int ENDTIME_COLUMN_ID = 15;
		public const int READS_COLUMN_ID = 16;
		public const int WRITES_COLUMN_ID = 17;
		public const int CPU_COLUMN_ID = 18;
		public const int PERMISSIONS_COLUMN_ID = 19;
		public const int SEVERITY_COLUMN_ID = 20;
		public const int EVENTSUBCLASS_COLUMN_ID = 21;
		public const int OBJECTID_COLUMN_ID = 22;
		public const int SUCCESS_COLUMN_ID = 23;
		public const int INDEXID_COLUMN_ID = 24;
		public const int INTEGERDATA_COLUMN_ID = 25;
		public const int SERVERNAME_COLUMN_ID = 26;
		public const int EVENTCLASS_COLUMN_ID = 27;
		public const int OBJECTTYPE_COLUMN_ID = 28;
		public const int NESTLEVEL_COLUMN_ID = 29;
		public const int STATE_COLUMN_ID = 30;
		public const int ERROR_COLUMN_ID = 31;
		public const int MODE_COLUMN_ID = 32;
		public const int HANDLE_COLUMN_ID = 33;
		public const int OBJECTNAME_COLUMN_ID = 34;
		public const int DATABASENAME_COLUMN_ID = 35;
		public const int FILENAME_COLUMN_ID = 36;
		public const int OWNERNAME_COLUMN_ID = 37;
		public const int ROLENAME_COLUMN_ID = 38;
		public const int TARGETUSERNAME_COLUMN_ID = 39;
		public const int DBUSERNAME_COLUMN_ID = 40;
		public const int LOGINSID_COLUMN_ID = 41;
		public const int TARGETLOGINNAME_COLUMN_ID = 42;
		public const int TARGETLOGINSID_COLUMN_ID = 43;
		public const int COLUMNPERMISSIONS_COLUMN_ID = 44;
		public const int LINKEDSERVERNAME_COLUMN_ID = 45;
		public const int PROVIDERNAME_COLUMN_ID = 46;
		public const int METHODNAME_COLUMN_ID = 47;
		public const int ROWCOUNTS_COLUMN_ID = 48;
		public const int REQUESTID_COLUMN_ID = 49;
		public const int XACTSEQUENCE_COLUMN_ID = 50;
		public const int EVENTSEQUENCE_COLUMN_ID = 51;
		public const int BIGINTDATA1_COLUMN_ID = 52;
		public const int BIGINTDATA2_COLUMN_ID = 53;
		public const int GUID_COLUMN_ID = 54;
		public const int INTEGERDATA2_COLUMN_ID = 55;
		public const int OBJECTID2_COLUMN_ID = 56;
		/// <summary>
		/// TYPE_COLUMN_ID is the ordinal (57) of the result column named type. It is unrelated to
		/// the class's TYPE constant, and the suffix keeps the two names apart.
		/// </summary>
		public const int TYPE_COLUMN_ID = 57;
		public const int OWNERID_COLUMN_ID = 58;
		public const int PARENTNAME_COLUMN_ID = 59;
		public const int ISSYSTEM_COLUMN_ID = 60;
		public const int OFFSET_COLUMN_ID = 61;
		public const int SOURCEDATABASEID_COLUMN_ID = 62;
		public const int SQLHANDLE_COLUMN_ID = 63;
		public const int SESSIONLOGINNAME_COLUMN_ID = 64;
		public const int PLANHANDLE_COLUMN_ID = 65;
		public const int GROUPID_COLUMN_ID = 66;
	}

	/// <summary>
	/// Traits for the permission translation function, an "IF" object with two columns.
	/// </summary>
	public static class SysFnTranslatePermissionsTraits
	{
		public const string FULL_NAME = "[sys].[fn_translate_permissions]";
		public const int ID = -795025293;
		public const string SCHEMA = "sys";
		public const string NAME = "fn_translate_permissions";
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int PERMISSION_NAME_COLUMN_ID = 1;
		/// <summary>
		/// TYPE_COLUMN_ID here is ordinal 2, the column named type, not the "IF" code held in TYPE.
		/// The same name has different values in other classes, 57 in the trace table traits.
		/// </summary>
		public const int TYPE_COLUMN_ID = 2;
	}

	/// <summary>
	/// Traits for the plan guide validation function, with four columns from MSGNUM at 1 to MESSAGE
	/// at 4.
	/// </summary>
	public static class SysFnValidatePlanGuideTraits
	{
		public const string FULL_NAME = "[sys].[fn_validate_plan_guide]";
		public const int ID = -494740250;
		public const string SCHEMA = "sys";
		public const string NAME = "fn_validate_plan_guide";
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// SEVERITY and STATE sit at ordinals 2 and 3 here, but at 20 and 30 in the trace table
		/// traits. Ordinals are per object, so a constant from one class must not index a row of
		/// another.
		/// </summary>
		public const int MSGNUM_COLUMN_ID = 1;
		public const int SEVERITY_COLUMN_ID = 2;
		public const int STATE_COLUMN_ID = 3;
		public const int MESSAGE_COLUMN_ID = 4;
	}

	/// <summary>
	/// Traits for the virtual file statistics function, a "TF" object with twelve columns.
	/// </summary>
	public static class SysFnVirtualfilestatsTraits
	{
		public const string FULL_NAME = "[sys].[fn_virtualfilestats]";
		public const int ID = -337551382;
		public const string SCHEMA = "sys";
		public const string NAME = "fn_virtualfilestats";
		public const string TYPE = "TF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// DBID and FILEID come first, at ordinals 1 and 2 (zero-based 0 and 1), so each row's
		/// database and file keys come before its counters.
		/// </summary>
		public const int DBID_COLUMN_ID = 1;
		public const int FILEID_COLUMN_ID = 2;
		public const int TIMESTAMP_COLUMN_ID = 3;
		public const int NUMBERREADS_COLUMN_ID = 4;
		public const int BYTESREAD_COLUMN_ID = 5;
		public const int IOSTALLREADMS_COLUMN_ID = 6;
		public const int NUMBERWRITES_COLUMN_ID = 7;
		public const int BYTESWRITTEN_COLUMN_ID = 8;
		public const int IOSTALLWRITEMS_COLUMN_ID = 9;
		public const int IOSTALLMS_COLUMN_ID = 10;
		public const int BYTESONDISK_COLUMN_ID = 11;
		public const int FILEHANDLE_COLUMN_ID = 12;
	}

	/// <summary>
	/// Traits for the virtual server nodes function, a "TF" object with four columns ending at
	/// IS_CURRENT_OWNER at ordinal 4.
	/// </summary>
	public static class SysFnVirtualservernodesTraits
	{
		public const string FULL_NAME = "[sys].[fn_virtualservernodes]";
		public const int ID = -947370682;
		public const string SCHEMA = "sys";
		public const string NAME = "fn_virtualservernodes";
		public const string TYPE = "TF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int NODENAME_COLUMN_ID = 1;
		public const int STATUS_COLUMN_ID = 2;
		public const int STATUS_DESCRIPTION_COLUMN_ID = 3;
		public const int IS_CURRENT_OWNER_COLUMN_ID = 4;
	}

	/// <summary>
	/// Traits for the extended events file reader, an "IF" object with six columns. FILE_NAME and
	/// FILE_OFFSET sit last at 5 and 6.
	/// </summary>
	public static class SysFnXeFileTargetReadFileTraits
	{
		public const string FULL_NAME = "[sys].[fn_xe_file_target_read_file]";
		public const int ID = -944605812;
		public const string SCHEMA = "sys";
		public const string NAME = "fn_xe_file_target_read_file";
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int MODULE_GUID_COLUMN_ID = 1;
		public const int PACKAGE_GUID_COLUMN_ID = 2;
		public const int OBJECT_NAME_COLUMN_ID = 3;
		public const int EVENT_DATA_COLUMN_ID = 4;
		public const int FILE_NAME_COLUMN_ID = 5;
		public const int FILE_OFFSET_COLUMN_ID = 6;
	}

	/// <summary>
	/// Traits for the foreign key column view. It is the first "V" object in this list, and its ID
	/// (-410) is a small negative number, while the functions above use large negative ones. Both
	/// kinds of ID are kept exactly as written.
	/// </summary>
	public static class SysForeignKeyColumnsTraits
	{
		public const string FULL_NAME = "[sys].[foreign_key_columns]";
		public const int ID = -410;
		public const string SCHEMA = "sys";
		public const string NAME = "foreign_key_columns";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int CONSTRAINT_OBJECT_ID_COLUMN_ID = 1;
		/// <summary>
		/// CONSTRAINT_COLUMN_ID_COLUMN_ID is the ordinal (2) of the column named
		/// constraint_column_id. The trailing _COLUMN_ID is only the naming suffix, and other
		/// doubled names here follow the same pattern.
		/// </summary>
		public const int CONSTRAINT_COLUMN_ID_COLUMN_ID = 2;
		public const int PARENT_OBJECT_ID_COLUMN_ID = 3;
		public const int PARENT_COLUMN_ID_COLUMN_ID = 4;
		public const int REFERENCED_OBJECT_ID_COLUMN_ID = 5;
		public const int REFERENCED_COLUMN_ID_COLUMN_ID = 6;
	}

	/// <summary>
	/// Traits for the foreign key view, with 22 columns from NAME at 1 to IS_SYSTEM_NAMED at 22.
	/// </summary>
	public static class SysForeignKeysTraits
	{
		public const string FULL_NAME = "[sys].[foreign_keys]";
		public const int ID = -409;
		public const string SCHEMA = "sys";
		public const string NAME = "foreign_keys";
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
		/// REFERENCED_OBJECT_ID is ordinal 13 here but 5 in the foreign key column traits. Each
		/// class's constants must be used only with rows of its own object.
		/// </summary>
		public const int REFERENCED_OBJECT_ID_COLUMN_ID = 13;
		public const int KEY_INDEX_ID_COLUMN_ID = 14;
		public const int IS_DISABLED_COLUMN_ID = 15;
		public const int IS_NOT_FOR_REPLICATION_COLUMN_ID = 16;
		public const int IS_NOT_TRUSTED_COLUMN_ID = 17;
		public const int DELETE_REFERENTIAL_ACTION_COLUMN_ID = 18;
		public const int DELETE_REFERENTIAL_ACTION_DESC_COLUMN_ID = 19;
		public const int UPDATE_REFERENTIAL_ACTION_COLUMN_ID = 20;
		public const int UPDATE_REFERENTIAL_ACTION_DESC_COLUMN_ID = 21;
		public const int IS_SYSTEM_NAMED_COLUMN_ID = 22;
	}

	/// <summary>
	/// Traits for the full-text catalog view, with nine columns. FULLTEXT_CATALOG_ID comes first
	/// and NAME second.
	/// </summary>
	public static class SysFulltextCatalogsTraits
	{
		public const string FULL_NAME = "[sys].[fulltext_catalogs]";
		public const int ID = -440;
		public const string SCHEMA = "sys";
		public const string NAME = "fulltext_catalogs";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int FULLTEXT_CATALOG_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int PATH_COLUMN_ID = 3;
		public const int IS_DEFAULT_COLUMN_ID = 4;
		public const int IS_ACCENT_SENSITIVITY_ON_COLUMN_ID = 5;
		public const int DATA_SPACE_ID_COLUMN_ID = 6;
		public const int FILE_ID_COLUMN_ID = 7;
		public const int PRINCIPAL_ID_COLUMN_ID = 8;
		public const int IS_IMPORTING_COLUMN_ID = 9;
	}

	/// <summary>
	/// Traits for the full-text document type view, with five columns. Its ID is a large negative
	/// number even though its TYPE is "V", so the size of an ID does not tell its type.
	/// </summary>
	public static class SysFulltextDocumentTypesTraits
	{
		public const string FULL_NAME = "[sys].[fulltext_document_types]";
		public const int ID = -104492283;
		public const string SCHEMA = "sys";
		public const string NAME = "fulltext_document_types";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int DOCUMENT_TYPE_COLUMN_ID = 1;
		public const int CLASS_ID_COLUMN_ID = 2;
		public const int PATH_COLUMN_ID = 3;
		public const int VERSION_COLUMN_ID = 4;
		public const int MANUFACTURER_COLUMN_ID = 5;
	}

	/// <summary>
	/// Traits for the full-text index catalog usage view, with three columns: OBJECT_ID at 1,
	/// INDEX_ID at 2 and FULLTEXT_CATALOG_ID at 3.
	/// </summary>
	public static class SysFulltextIndexCatalogUsagesTraits
	{
		public const string FULL_NAME = "[sys].[fulltext_index_catalog_usages]";
		public const int ID = -482;
		public const string SCHEMA = "sys";
		public const string NAME = "fulltext_index_catalog_usages";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int INDEX_ID_COLUMN_ID = 2;
		public const int FULLTEXT_CATALOG_ID_COLUMN_ID = 3;
	}

	/// <summary>
	/// Traits for the full-text index column view. TYPE_COLUMN_ID_COLUMN_ID is ordinal 3, the
	/// column named type_column_id, and COLUMN_ID_COLUMN_ID is ordinal 2, the column named
	/// column_id.
	/// </summary>
	public static class SysFulltextIndexColumnsTraits
	{
		public const string FULL_NAME = "[sys].[fulltext_index_columns]";
		public const int ID = -405;
		public const string SCHEMA = "sys";
		public const string NAME = "fulltext_index_columns";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int COLUMN_ID_COLUMN_ID = 2;
		public const int TYPE_COLUMN_ID_COLUMN_ID = 3;
		public const int LANGUAGE_ID_COLUMN_ID = 4;
		public const int STATISTICAL_SEMANTICS_COLUMN_ID = 5;
	}

	/// <summary>
	/// Traits for the full-text index fragment view, with seven columns from TABLE_ID at 1 to
	/// ROW_COUNT at 7.
	/// </summary>
	public static class SysFulltextIndexFragmentsTraits
	{
		public const string FULL_NAME = "[sys].[fulltext_index_fragments]";
		public const int ID = -503;
		public const string SCHEMA = "sys";
		public const string NAME = "fulltext_index_fragments";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int TABLE_ID_COLUMN_ID = 1;
		public const int FRAGMENT_ID_COLUMN_ID = 2;
		public const int FRAGMENT_OBJECT_ID_COLUMN_ID = 3;
		public const int TIMESTAMP_COLUMN_ID = 4;
		public const int STATUS_COLUMN_ID = 5;
		public const int DATA_SIZE_COLUMN_ID = 6;
		public const int ROW_COUNT_COLUMN_ID = 7;
	}

	/// <summary>
	/// Traits for the full-text index view, with 15 columns. OBJECT_ID is at 1 and DATA_SPACE_ID is
	/// last at 15.
	/// </summary>
	public static class SysFulltextIndexesTraits
	{
		public const string FULL_NAME = "[sys].[fulltext_indexes]";
		public const int ID = -404;
		public const string SCHEMA = "sys";
		public const string NAME = "fulltext_indexes";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int UNIQUE_INDEX_ID_COLUMN_ID = 2;
		public const int FULLTEXT_CATALOG_ID_COLUMN_ID = 3;
		public const int IS_ENABLED_COLUMN_ID = 4;
		public const int CHANGE_TRACKING_STATE_COLUMN_ID = 5;
		public const int CHANGE_TRACKING_STATE_DESC_COLUMN_ID = 6;
		public const int HAS_CRAWL_COMPLETED_COLUMN_ID = 7;
		public const int CRAWL_TYPE_COLUMN_ID = 8;
		public const int CRAWL_TYPE_DESC_COLUMN_ID = 9;
		public const int CRAWL_START_DATE_COLUMN_ID = 10;
		public const int CRAWL_END_DATE_COLUMN_ID = 11;
		public const int INCREMENTAL_TIMESTAMP_COLUMN_ID = 12;
		public const int STOPLIST_ID_COLUMN_ID = 13;
		public const int PROPERTY_LIST_ID_COLUMN_ID = 14;
		public const int DATA_SPACE_ID_COLUMN_ID = 15;
	}

	/// <summary>
	/// Traits for the full-text language view. Its LCID is at 1 and NAME at 2, exactly as in the
	/// semantic language traits below, but the two are separate objects with different names and
	/// IDs.
	/// </summary>
	public static class SysFulltextLanguagesTraits
	{
		public const string FULL_NAME = "[sys].[fulltext_languages]";
		public const int ID = -242583247;
		public const string SCHEMA = "sys";
		public const string NAME = "fulltext_languages";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int LCID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
	}

	/// <summary>
	/// Traits for the semantic language statistics database view, with four columns from
	/// DATABASE_ID at 1 to VERSION at 4.
	/// </summary>
	public static class SysFulltextSemanticLanguageStatisticsDatabaseTraits
	{
		public const string FULL_NAME = "[sys].[fulltext_semantic_language_statistics_database]";
		public const int ID = -264;
		public const string SCHEMA = "sys";
		public const string NAME = "fulltext_semantic_language_statistics_database";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int REGISTER_DATE_COLUMN_ID = 2;
		public const int REGISTERED_BY_COLUMN_ID = 3;
		public const int VERSION_COLUMN_ID = 4;
	}

	/// <summary>
	/// Traits for the semantic language view. The column layout is the same as the full-text
	/// language traits above, so only FULL_NAME, NAME and ID tell them apart.
	/// </summary>
	public static class SysFulltextSemanticLanguagesTraits
	{
		public const string FULL_NAME = "[sys].[fulltext_semantic_languages]";
		public const int ID = -62495753;
		public const string SCHEMA = "sys";
		public const string NAME = "fulltext_semantic_languages";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int LCID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
	}

	/// <summary>
	/// Traits for the full-text stoplist view, with five columns. STOPLIST_ID is at 1, the same
	/// ordinal as in the stopword traits below.
	/// </summary>
	public static class SysFulltextStoplistsTraits
	{
		public const string FULL_NAME = "[sys].[fulltext_stoplists]";
		public const int ID = -504;
		public const string SCHEMA = "sys";
		public const string NAME = "fulltext_stoplists";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int STOPLIST_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int CREATE_DATE_COLUMN_ID = 3;
		public const int MODIFY_DATE_COLUMN_ID = 4;
		public const int PRINCIPAL_ID_COLUMN_ID = 5;
	}

	/// <summary>
	/// Traits for the full-text stopword view, with four columns. LANGUAGE and LANGUAGE_ID are
	/// separate columns at 3 and 4.
	/// </summary>
	public static class SysFulltextStopwordsTraits
	{
		public const string FULL_NAME = "[sys].[fulltext_stopwords]";
		public const int ID = -505;
		public const string SCHEMA = "sys";
		public const string NAME = "fulltext_stopwords";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int STOPLIST_ID_COLUMN_ID = 1;
		public const int STOPWORD_COLUMN_ID = 2;
		public const int LANGUAGE_COLUMN_ID = 3;
		public const int LANGUAGE_ID_COLUMN_ID = 4;
	}

	/// <summary>
	/// Traits for the system stopword view, with two columns. LANGUAGE_ID is at 2 here but at 4 in
	/// the stopword traits above.
	/// </summary>
	public static class SysFulltextSystemStopwordsTraits
	{
		public const string FULL_NAME = "[sys].[fulltext_system_stopwords]";
		public const int ID = -377091052;
		public const string SCHEMA = "sys";
		public const string NAME = "fulltext_system_stopwords";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int STOPWORD_COLUMN_ID = 1;
		public const int LANGUAGE_ID_COLUMN_ID = 2;
	}

	/// <summary>
	/// Traits for the function order column view. ORDER_COLUMN_ID_COLUMN_ID (2) and
	/// COLUMN_ID_COLUMN_ID (3) name two different columns, order_column_id and column_id.
	/// </summary>
	public static class SysFunctionOrderColumnsTraits
	{
		public const string FULL_NAME = "[sys].[function_order_columns]";
		public const int ID = -496;
		public const string SCHEMA = "sys";
		public const string NAME = "function_order_columns";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int ORDER_COLUMN_ID_COLUMN_ID = 2;
		public const int COLUMN_ID_COLUMN_ID = 3;
		public const int IS_DESCENDING_COLUMN_ID = 4;
	}

	/// <summary>
	/// Traits for the HTTP endpoint view, with 25 columns. The authentication flags run
	/// consecutively from IS_ANONYMOUS_ENABLED at 17 to IS_INTEGRATED_AUTH_ENABLED at 22.
	/// </summary>
	public static class SysHttpEndpointsTraits
	{
		public const string FULL_NAME = "[sys].[http_endpoints]";
		public const int ID = -227;
		public const string SCHEMA = "sys";
		public const string NAME = "http_endpoints";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int NAME_COLUMN_ID = 1;
		public const int ENDPOINT_ID_COLUMN_ID = 2;
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
		public const int PROTOCOL_COLUMN_ID = 4;
		public const int PROTOCOL_DESC_COLUMN_ID = 5;
		public const int TYPE_COLUMN_ID = 6;
		public const int TYPE_DESC_COLUMN_ID = 7;
		public const int STATE_COLUMN_ID = 8;
		public const int STATE_DESC_COLUMN_ID = 9;
		public const int IS_ADMIN_ENDPOINT_COLUMN_ID = 10;
		public const int SITE_COLUMN_ID = 11;
		public const int URL_PATH_COLUMN_ID = 12;
		public const int IS_CLEAR_PORT_ENABLED_COLUMN_ID = 13;
		public const int CLEAR_PORT_COLUMN_ID = 14;
		public const int IS_SSL_PORT_ENABLED_COLUMN_ID = 15;
		public const int SSL_PORT_COLUMN_ID = 16;
		public const int IS_ANONYMOUS_ENABLED_COLUMN_ID = 17;
		public const int IS_BASIC_AUTH_ENABLED_COLUMN_ID = 18;
		public const int IS_DIGEST_AUTH_ENABLED_COLUMN_ID = 19;
		public const int IS_KERBEROS_AUTH_ENABLED_COLUMN_ID = 20;
		public const int IS_NTLM_AUTH_ENABLED_COLUMN_ID = 21;
		public const int IS_INTEGRATED_AUTH_ENABLED_COLUMN_ID = 22;
		public const int AUTHORIZATION_REALM_COLUMN_ID = 23;
		public const int DEFAULT_LOGON_DOMAIN_COLUMN_ID = 24;
		public const int IS_COMPRESSION_ENABLED_COLUMN_ID = 25;
	}

	/// <summary>
	/// Traits for the identity column view, with 29 columns. SEED_VALUE, INCREMENT_VALUE and
	/// LAST_VALUE are at 23 to 25, and IS_COLUMN_SET is last at 29.
	/// </summary>
	public static class SysIdentityColumnsTraits
	{
		public const string FULL_NAME = "[sys].[identity_columns]";
		public const int ID = -396;
		public const string SCHEMA = "sys";
		public const string NAME = "identity_columns";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int COLUMN_ID_COLUMN_ID = 3;
		public const int SYSTEM_TYPE_ID_COLUMN_ID = 4;
		public const int USER_TYPE_ID_COLUMN_ID = 5;
		public const int MAX_LENGTH_COLUMN_ID = 6;
		public const int PRECISION_COLUMN_ID = 7;
		public const int SCALE_COLUMN_ID = 8;
		public const int COLLATION_NAME_COLUMN_ID = 9;
		public const int IS_NULLABLE_COLUMN_ID = 10;
		public const int IS_ANSI_PADDED_COLUMN_ID = 11;
		public const int IS_ROWGUIDCOL_COLUMN_ID = 12;
		public const int IS_IDENTITY_COLUMN_ID = 13;
		public const int IS_FILESTREAM_COLUMN_ID = 14;
		public const int IS_REPLICATED_COLUMN_ID = 15;
		public const int IS_NON_SQL_SUBSCRIBED_COLUMN_ID = 16;
		public const int IS_MERGE_PUBLISHED_COLUMN_ID = 17;
		public const int IS_DTS_REPLICATED_COLUMN_ID = 18;
		public const int IS_XML_DOCUMENT_COLUMN_ID = 19;
		public const int XML_COLLECTION_ID_COLUMN_ID = 20;
		public const int DEFAULT_OBJECT_ID_COLUMN_ID = 21;
		public const int RULE_OBJECT_ID_COLUMN_ID = 22;
		public const int SEED_VALUE_COLUMN_ID = 23;
		public const int INCREMENT_VALUE_COLUMN_ID = 24;
		public const int LAST_VALUE_COLUMN_ID = 25;
		public const int IS_NOT_FOR_REPLICATION_COLUMN_ID = 26;
		public const int IS_COMPUTED_COLUMN_ID = 27;
		public const int IS_SPARSE_COLUMN_ID = 28;
		public const int IS_COLUMN_SET_COLUMN_ID = 29;
	}

	/// <summary>
	/// Traits for the index column view, with eight columns. OBJECT_ID is at 1 and INDEX_ID at 2,
	/// followed by INDEX_COLUMN_ID_COLUMN_ID, the column named index_column_id, at 3.
	/// </summary>
	public static class SysIndexColumnsTraits
	{
		public const string FULL_NAME = "[sys].[index_columns]";
		public const int ID = -401;
		public const string SCHEMA = "sys";
		public const string NAME = "index_columns";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int INDEX_ID_COLUMN_ID = 2;
		public const int INDEX_COLUMN_ID_COLUMN_ID = 3;
		public const int COLUMN_ID_COLUMN_ID = 4;
		public const int KEY_ORDINAL_COLUMN_ID = 5;
		public const int PARTITION_ORDINAL_COLUMN_ID = 6;
		public const int IS_DESCENDING_KEY_COLUMN_ID = 7;
		public const int IS_INCLUDED_COLUMN_COLUMN_ID = 8;
	}

	/// <summary>
	/// Traits for the index view, with 18 columns. NAME is at 2 and INDEX_ID at 3, while in the
	/// index column traits INDEX_ID is at 2, so the two classes' constants are not interchangeable.
	/// </summary>
	public static class SysIndexesTraits
	{
		public const string FULL_NAME = "[sys].[indexes]";
		public const int ID = -397;
		public const string SCHEMA = "sys";
		public const string NAME = "indexes";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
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
		public const int ALLOW_ROW_LOCKS_COLUMN_ID = 15;
		public const int ALLOW_PAGE_LOCKS_COLUMN_ID = 16;
		public const int HAS_FILTER_COLUMN_ID = 17;
		public const int FILTER_DEFINITION_COLUMN_ID = 18;
	}


	#endregion Objects
}

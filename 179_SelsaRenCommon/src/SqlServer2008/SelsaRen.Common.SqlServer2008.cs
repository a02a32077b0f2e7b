/*
 * Holds, as compile-time constants, a fixed description of thirty SQL Server catalog objects in
 * the sys schema. For each object it gives a bracketed two-part name, the schema and bare name, an
 * integer ID, an object type code, four boolean flags, and the 1-based position of every column
 * the object returns. Every static class repeats the same member layout, so callers can pick a
 * class and read the same member names from any of them. Nothing is computed at run time: every
 * value is a literal, there is no shared state, and no member depends on call order.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// Static, so it cannot be instantiated; callers read its members through the class name, as in
	/// SysFnMyPermissionsTraits.NAME, and can use them where C# demands constants, such as switch
	/// case labels or attribute arguments.
	/// </summary>
	public static class SysFnMyPermissionsTraits
	{
		/// <summary>
		/// SCHEMA and NAME, each wrapped in square brackets and joined by a dot. Nothing derives
		/// this string from the other two, so changing one of the three means changing the others
		/// by hand: sys and fn_my_permissions give [sys].[fn_my_permissions].
		/// </summary>
		public const string FULL_NAME = "[sys].[fn_my_permissions]";

		/// <summary>
		/// Because these are const, C# copies each value into every calling assembly when that
		/// assembly is compiled, so a changed ID or column number reaches other assemblies only
		/// after they are rebuilt. Every ID in this namespace is negative, and no two classes share
		/// one.
		/// </summary>
		public const int ID = -462384620;

		public const string SCHEMA = "sys";

		public const string NAME = "fn_my_permissions";

		/// <summary>
		/// A SQL Server object type code: TF is a table-valued function. The classes here use only
		/// TF, IF (inline table-valued function) and V (view).
		/// </summary>
		public const string TYPE = "TF";

		/// <summary>
		/// In every class in this namespace, all four flags hold false. Code that branches on them
		/// alone therefore sees all thirty objects alike, and TYPE is the only member here that
		/// sets them apart by kind.
		/// </summary>
		public const bool IS_SYSTEM_TABLE = false;

		public const bool IS_TABLE = false;

		public const bool IS_FAKE_TABLE = false;

		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Column constants are 1-based and run without gaps in the object's column order. A
		/// zero-based position, as many data-reader APIs use, is one less:
		/// PERMISSION_NAME_COLUMN_ID is 3, so it maps to index 2.
		/// </summary>
		public const int ENTITY_NAME_COLUMN_ID = 1;
		public const int SUBENTITY_NAME_COLUMN_ID = 2;
		public const int PERMISSION_NAME_COLUMN_ID = 3;
	};

	/// <summary>
	/// Same layout as the class above; only the names, ID and column list differ.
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
		/// Numbered 1 to 3 in column order. A column added at the end takes the next number, 4,
		/// while one inserted in the middle shifts every later constant, and callers built against
		/// the old numbers keep the old values until rebuilt.
		/// </summary>
		public const int FILE_ID_COLUMN_ID = 1;
		public const int PAGE_ID_COLUMN_ID = 2;
		public const int SLOT_ID_COLUMN_ID = 3;
	};

	/// <summary>
	/// Describes an object whose column list has a single entry.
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
		/// The only column, so this ordinal is both the first and the last, and it also equals the
		/// column count.
		/// </summary>
		public const int COLID_COLUMN_ID = 1;
	};

	/// <summary>
	/// Unlike the neighbouring function classes, this one lists eight columns, most of them
	/// flag-like names.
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
		/// Ordinals 1 to 8 in sequence. Each constant keeps the column's own spelling, with
		/// _COLUMN_ID appended, so ISRECORDPREFIXCOMPRESSED_COLUMN_ID names position 5 and carries
		/// no value of that column.
		/// </summary>
		public const int PARTITION_ID_COLUMN_ID = 1;
		public const int COLNAME_COLUMN_ID = 2;
		public const int ISINROW_COLUMN_ID = 3;
		public const int ISSPARSE_COLUMN_ID = 4;
		public const int ISRECORDPREFIXCOMPRESSED_COLUMN_ID = 5;
		public const int ISSYMBOL_COLUMN_ID = 6;
		public const int PREFIXBYTES_COLUMN_ID = 7;
		public const int INROWLENGTH_COLUMN_ID = 8;
	};

	/// <summary>
	/// Another single-column function description, laid out like the classes before it.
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

		/// <summary>
		/// Sole column, so position 1 is the whole row.
		/// </summary>
		public const int DRIVENAME_COLUMN_ID = 1;
	};

	/// <summary>
	/// First of four classes for the fn_trace_ functions; each is a separate class with its own
	/// column numbering.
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

		/// <summary>
		/// Two columns; COLUMNID_COLUMN_ID is the position, 2, of a column named columnid, not an
		/// ID value itself.
		/// </summary>
		public const int EVENTID_COLUMN_ID = 1;
		public const int COLUMNID_COLUMN_ID = 2;
	};

	/// <summary>
	/// Shares the fn_trace_ prefix with its neighbours but not their column layout.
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

		/// <summary>
		/// Here COLUMNID sits at position 1, whereas in SysFnTraceGeteventinfoTraits it sits at 2.
		/// Constants are scoped to their class, so always qualify them with the class name.
		/// </summary>
		public const int COLUMNID_COLUMN_ID = 1;
		public const int LOGICAL_OPERATOR_COLUMN_ID = 2;
		public const int COMPARISON_OPERATOR_COLUMN_ID = 3;
		/// <summary>
		/// VALUE_COLUMN_ID is 4 here but 3 in SysFnTraceGetinfoTraits. Reading the wrong class's
		/// constant would silently fetch a different column, not fail.
		/// </summary>
		public const int VALUE_COLUMN_ID = 4;
	};

	/// <summary>
	/// Three-column description; its VALUE column lands at position 3.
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
		/// Ordinals 1 to 3 in order.
		/// </summary>
		public const int TRACEID_COLUMN_ID = 1;
		public const int PROPERTY_COLUMN_ID = 2;
		public const int VALUE_COLUMN_ID = 3;
	};

	/// <summary>
	/// The largest column list in this namespace.
	/// </summary>
	public static class SysFnTraceGettableTraits
	{
		public const string FULL_NAME = "[sys].[fn_trace_gettable]";

		public const int ID = -718311503;

		public const string SCHEMA = "sys";

		public const string NAME = "fn_trace_gettable";

		/// <summary>
		/// IF marks an inline table-valued function, in contrast to the TF classes above.
		/// </summary>
		public const string TYPE = "IF";

		public const bool IS_SYSTEM_TABLE = false;

		public const bool IS_TABLE = false;

		public const bool IS_FAKE_TABLE = false;

		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Sixty-six ordinals, 1 through 66 with no gaps. The last constant, GROUPID_COLUMN_ID,
		/// therefore also equals the column count.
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
		/// <summary>
		/// SEVERITY and, below, STATE and TYPE also appear in other classes with other numbers:
		/// SEVERITY is 20 here but 2 in SysFnValidatePlanGuideTraits.
		/// </summary>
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
		/// TYPE_COLUMN_ID is the integer position 57 and is unrelated to this class's string
		/// constant TYPE; the two differ only by the suffix, so take care which one a caller reads.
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
	};

	/// <summary>
	/// Another IF object, with a two-column list.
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
		/// Column position 2; distinct from the string TYPE constant above, which holds IF.
		/// </summary>
		public const int TYPE_COLUMN_ID = 2;
	};

	/// <summary>
	/// Describes an IF object whose columns look like a message row.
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

		public const int MSGNUM_COLUMN_ID = 1;
		/// <summary>
		/// SEVERITY and STATE sit at 2 and 3 here, while SysFnTraceGettableTraits numbers
		/// same-named constants 20 and 30.
		/// </summary>
		public const int SEVERITY_COLUMN_ID = 2;
		public const int STATE_COLUMN_ID = 3;
		public const int MESSAGE_COLUMN_ID = 4;
	};

	/// <summary>
	/// Twelve columns, back to type TF.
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
		/// Ordinals 1 to 12 in column order; TIMESTAMP_COLUMN_ID is position 3, not a time value.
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
	};

	/// <summary>
	/// Single-column TF description.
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

		/// <summary>
		/// Only column, position 1.
		/// </summary>
		public const int NODENAME_COLUMN_ID = 1;
	};

	/// <summary>
	/// Last of the function classes; from the next class on, every TYPE is V.
	/// </summary>
	public static class SysFnXeFileTargetReadFileTraits
	{
		public const string FULL_NAME = "[sys].[fn_xe_file_target_read_file]";

		public const int ID = -944605812;

		public const string SCHEMA = "sys";

		public const string NAME = "fn_xe_file_target_read_file";

		/// <summary>
		/// IF, matching SysFnTraceGettableTraits and the other two inline functions in this
		/// namespace.
		/// </summary>
		public const string TYPE = "IF";

		public const bool IS_SYSTEM_TABLE = false;

		public const bool IS_TABLE = false;

		public const bool IS_FAKE_TABLE = false;

		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Six columns, 1 to 6.
		/// </summary>
		public const int MODULE_GUID_COLUMN_ID = 1;
		public const int PACKAGE_GUID_COLUMN_ID = 2;
		public const int OBJECT_NAME_COLUMN_ID = 3;
		public const int EVENT_DATA_COLUMN_ID = 4;
		public const int FILE_NAME_COLUMN_ID = 5;
		public const int FILE_OFFSET_COLUMN_ID = 6;
	};

	/// <summary>
	/// First view class. Its ID is a small negative number, unlike the function IDs above; the
	/// constants just hold the literals as given.
	/// </summary>
	public static class SysForeignKeyColumnsTraits
	{
		public const string FULL_NAME = "[sys].[foreign_key_columns]";

		public const int ID = -410;

		public const string SCHEMA = "sys";

		public const string NAME = "foreign_key_columns";

		/// <summary>
		/// V marks a view; every class from here to the end uses it.
		/// </summary>
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;

		public const bool IS_TABLE = false;

		public const bool IS_FAKE_TABLE = false;

		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Names such as CONSTRAINT_COLUMN_ID_COLUMN_ID keep the catalog column name
		/// constraint_column_id and add the usual suffix, so the doubled word is expected. The
		/// value 2 is that column's position.
		/// </summary>
		public const int CONSTRAINT_OBJECT_ID_COLUMN_ID = 1;
		public const int CONSTRAINT_COLUMN_ID_COLUMN_ID = 2;
		public const int PARENT_OBJECT_ID_COLUMN_ID = 3;
		public const int PARENT_COLUMN_ID_COLUMN_ID = 4;
		public const int REFERENCED_OBJECT_ID_COLUMN_ID = 5;
		public const int REFERENCED_COLUMN_ID_COLUMN_ID = 6;
	};

	/// <summary>
	/// Twenty-two columns; its ID is one greater than the previous class's, and the constants
	/// record those literals without relating them.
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

		/// <summary>
		/// NAME_COLUMN_ID is position 1, a number. The string constant NAME holds foreign_keys, and
		/// the two are easy to confuse.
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
	};

	/// <summary>
	/// Nine-column view description.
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

		/// <summary>
		/// Ordinals 1 to 9; both NAME_COLUMN_ID and FILE_ID_COLUMN_ID reuse names found in other
		/// classes with other values, such as FILE_ID_COLUMN_ID at 1 in SysFnPhysLocCrackerTraits.
		/// </summary>
		public const int FULLTEXT_CATALOG_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int PATH_COLUMN_ID = 3;
		public const int IS_DEFAULT_COLUMN_ID = 4;
		public const int IS_ACCENT_SENSITIVITY_ON_COLUMN_ID = 5;
		public const int DATA_SPACE_ID_COLUMN_ID = 6;
		public const int FILE_ID_COLUMN_ID = 7;
		public const int PRINCIPAL_ID_COLUMN_ID = 8;
		public const int IS_IMPORTING_COLUMN_ID = 9;
	};

	/// <summary>
	/// Five-column view whose ID is a large negative number rather than a small one.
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

		/// <summary>
		/// Ordinals 1 to 5 in column order.
		/// </summary>
		public const int DOCUMENT_TYPE_COLUMN_ID = 1;
		public const int CLASS_ID_COLUMN_ID = 2;
		public const int PATH_COLUMN_ID = 3;
		public const int VERSION_COLUMN_ID = 4;
		public const int MANUFACTURER_COLUMN_ID = 5;
	};

	/// <summary>
	/// Three-column view linking identifiers.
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

		/// <summary>
		/// OBJECT_ID, INDEX_ID and FULLTEXT_CATALOG_ID take positions 1 to 3; the same names appear
		/// at other positions in SysFulltextIndexesTraits.
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int INDEX_ID_COLUMN_ID = 2;
		public const int FULLTEXT_CATALOG_ID_COLUMN_ID = 3;
	};

	/// <summary>
	/// Four-column view, separate from SysIndexColumnsTraits at the end despite the similar name.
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
		/// <summary>
		/// TYPE_COLUMN_ID_COLUMN_ID is position 3, the column type_column_id plus the suffix, and
		/// has nothing to do with the class's TYPE string.
		/// </summary>
		public const int TYPE_COLUMN_ID_COLUMN_ID = 3;
		public const int LANGUAGE_ID_COLUMN_ID = 4;
	};

	/// <summary>
	/// Seven-column view.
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

		/// <summary>
		/// Ordinals 1 to 7; TIMESTAMP_COLUMN_ID is 4 here but 3 in SysFnVirtualfilestatsTraits.
		/// </summary>
		public const int TABLE_ID_COLUMN_ID = 1;
		public const int FRAGMENT_ID_COLUMN_ID = 2;
		public const int FRAGMENT_OBJECT_ID_COLUMN_ID = 3;
		public const int TIMESTAMP_COLUMN_ID = 4;
		public const int STATUS_COLUMN_ID = 5;
		public const int DATA_SIZE_COLUMN_ID = 6;
		public const int ROW_COUNT_COLUMN_ID = 7;
	};

	/// <summary>
	/// Fourteen-column view.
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

		/// <summary>
		/// Ordinals 1 to 14; FULLTEXT_CATALOG_ID_COLUMN_ID is 3 here and also 3 in
		/// SysFulltextIndexCatalogUsagesTraits, but 1 as FULLTEXT_CATALOG_ID_COLUMN_ID in
		/// SysFulltextCatalogsTraits. Match by class, never by name alone.
		/// </summary>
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
		public const int DATA_SPACE_ID_COLUMN_ID = 14;
	};

	/// <summary>
	/// Two-column view.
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

		/// <summary>
		/// Positions 1 and 2.
		/// </summary>
		public const int LCID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
	};

	/// <summary>
	/// Five-column view.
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

		/// <summary>
		/// Ordinals 1 to 5.
		/// </summary>
		public const int STOPLIST_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int CREATE_DATE_COLUMN_ID = 3;
		public const int MODIFY_DATE_COLUMN_ID = 4;
		public const int PRINCIPAL_ID_COLUMN_ID = 5;
	};

	/// <summary>
	/// Four-column view sharing STOPLIST_ID with the class above.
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

		/// <summary>
		/// STOPLIST_ID is position 1 in both this class and SysFulltextStoplistsTraits, so joining
		/// the two on that column uses the same ordinal on each side.
		/// </summary>
		public const int STOPLIST_ID_COLUMN_ID = 1;
		public const int STOPWORD_COLUMN_ID = 2;
		public const int LANGUAGE_COLUMN_ID = 3;
		public const int LANGUAGE_ID_COLUMN_ID = 4;
	};

	/// <summary>
	/// Two-column view, with a large negative ID like SysFulltextLanguagesTraits.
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

		/// <summary>
		/// STOPWORD is position 1 here but 2 in SysFulltextStopwordsTraits.
		/// </summary>
		public const int STOPWORD_COLUMN_ID = 1;
		public const int LANGUAGE_ID_COLUMN_ID = 2;
	};

	/// <summary>
	/// Four-column view.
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

		/// <summary>
		/// ORDER_COLUMN_ID_COLUMN_ID is position 2, the column order_column_id plus the suffix.
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int ORDER_COLUMN_ID_COLUMN_ID = 2;
		public const int COLUMN_ID_COLUMN_ID = 3;
		public const int IS_DESCENDING_COLUMN_ID = 4;
	};

	/// <summary>
	/// Twenty-five-column view, the second-largest list after SysFnTraceGettableTraits.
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

		/// <summary>
		/// Ordinals 1 to 25 in column order; the run of IS_..._ENABLED constants holds positions,
		/// not flag values.
		/// </summary>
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
	};

	/// <summary>
	/// Twenty-nine-column view.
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

		/// <summary>
		/// Ordinals 1 to 29 without gaps, so IS_COLUMN_SET_COLUMN_ID, the last, equals the column
		/// count.
		/// </summary>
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
		/// <summary>
		/// SEED_VALUE, INCREMENT_VALUE and LAST_VALUE are positions 23, 24 and 25; they hold no
		/// seed or increment numbers themselves.
		/// </summary>
		public const int SEED_VALUE_COLUMN_ID = 23;
		public const int INCREMENT_VALUE_COLUMN_ID = 24;
		public const int LAST_VALUE_COLUMN_ID = 25;
		public const int IS_NOT_FOR_REPLICATION_COLUMN_ID = 26;
		public const int IS_COMPUTED_COLUMN_ID = 27;
		public const int IS_SPARSE_COLUMN_ID = 28;
		public const int IS_COLUMN_SET_COLUMN_ID = 29;
	};

	/// <summary>
	/// Last class; an eight-column view distinct from SysFulltextIndexColumnsTraits.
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

		/// <summary>
		/// Ordinals 1 to 8. INDEX_COLUMN_ID_COLUMN_ID (3) and COLUMN_ID_COLUMN_ID (4) are separate
		/// positions for columns with different names.
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int INDEX_ID_COLUMN_ID = 2;
		public const int INDEX_COLUMN_ID_COLUMN_ID = 3;
		public const int COLUMN_ID_COLUMN_ID = 4;
		public const int KEY_ORDINAL_COLUMN_ID = 5;
		public const int PARTITION_ORDINAL_COLUMN_ID = 6;
		public const int IS_DESCENDING_KEY_COLUMN_ID = 7;
		public const int IS_INCLUDED_COLUMN_COLUMN_ID = 8;
	};

}

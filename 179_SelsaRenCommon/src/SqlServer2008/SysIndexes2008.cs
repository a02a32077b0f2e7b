/*
 * Gives SQL Server 2008 catalog objects fixed names and numbers. There is one static class per
 * system table or view, and each class has the same shape. First come identity constants: the
 * bracketed full name, an object id, the schema, the bare name and a type code. Then come four
 * boolean flags, and last a run of COLUMN_ID constants numbered from 1 with no gaps. The classes
 * hold no state and call nothing. Every member is const, so C# copies the values into each
 * assembly that reads them, and an edit here reaches those assemblies only after they are rebuilt.
 */
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// Describes sys.sysxmitqueue, whose twenty column ids run from DLGID at 1 to MSGBODY at 20.
	/// Its TYPE is "S" with a positive ID and all four flags true. That is the pattern of every "S"
	/// class in this file.
	/// </summary>
	public static class SysSysxmitqueueTraits
	{
		/// <summary>
		/// FULL_NAME is SCHEMA and NAME, each in square brackets, joined by a dot: "sys" and
		/// "sysxmitqueue" give "[sys].[sysxmitqueue]". Nothing derives one from the others, so keep
		/// all three in step when editing.
		/// </summary>
		public const string FULL_NAME = "[sys].[sysxmitqueue]";
		/// <summary>
		/// The object id is written in as a literal, not looked up. Nothing here checks it against
		/// a live server.
		/// </summary>
		public const int ID = 68;
		public const string SCHEMA = "sys";
		public const string NAME = "sysxmitqueue";
		/// <summary>
		/// This is the object type code as used in sys.objects.type. In this file "S" marks a
		/// system table and "V" marks a view.
		/// </summary>
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		/// <summary>
		/// Column ids are 1-based and follow declaration order. If a query selects every column in
		/// that order, a zero-based reader index is the id minus one, so MSGBODY_COLUMN_ID 20 is
		/// index 19.
		/// </summary>
		public const int DLGID_COLUMN_ID = 1;
		public const int FINITIATOR_COLUMN_ID = 2;
		public const int TOSVC_COLUMN_ID = 3;
		public const int TOBRKRINST_COLUMN_ID = 4;
		public const int FROMSVC_COLUMN_ID = 5;
		public const int FROMBRKRINST_COLUMN_ID = 6;
		public const int SVCCONTR_COLUMN_ID = 7;
		public const int MSGSEQNUM_COLUMN_ID = 8;
		public const int MSGTYPE_COLUMN_ID = 9;
		public const int UNACKMFN_COLUMN_ID = 10;
		public const int STATUS_COLUMN_ID = 11;
		public const int ENQTIME_COLUMN_ID = 12;
		public const int RSNDTIME_COLUMN_ID = 13;
		public const int DLGERR_COLUMN_ID = 14;
		public const int MSGID_COLUMN_ID = 15;
		public const int HDRPARTLEN_COLUMN_ID = 16;
		public const int HDRSECLEN_COLUMN_ID = 17;
		public const int MSGENC_COLUMN_ID = 18;
		public const int MSGBODYLEN_COLUMN_ID = 19;
		public const int MSGBODY_COLUMN_ID = 20;

	}

	/// <summary>
	/// Describes sys.sysxmlcomponent, with twelve column ids from ID at 1 to DEFVAL at 12, and
	/// follows the same "S" pattern as the other system tables.
	/// </summary>
	public static class SysSysxmlcomponentTraits
	{
		public const string FULL_NAME = "[sys].[sysxmlcomponent]";
		public const int ID = 91;
		public const string SCHEMA = "sys";
		public const string NAME = "sysxmlcomponent";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		/// <summary>
		/// ID_COLUMN_ID is the ordinal of the column named ID, which is 1. It is unrelated to the
		/// class-level ID of 91, which identifies the table itself.
		/// </summary>
		public const int ID_COLUMN_ID = 1;
		public const int XSDID_COLUMN_ID = 2;
		public const int URIORD_COLUMN_ID = 3;
		public const int QUAL_COLUMN_ID = 4;
		public const int NAMEID_COLUMN_ID = 5;
		public const int SYMSPACE_COLUMN_ID = 6;
		public const int NMSCOPE_COLUMN_ID = 7;
		public const int KIND_COLUMN_ID = 8;
		public const int DERIV_COLUMN_ID = 9;
		public const int STATUS_COLUMN_ID = 10;
		public const int ENUM_COLUMN_ID = 11;
		public const int DEFVAL_COLUMN_ID = 12;

	}

	/// <summary>
	/// Describes sys.sysxmlfacet with five column ids, from COMPID at 1 to DFLT at 5. Its identity
	/// and flag constants follow the "S" pattern.
	/// </summary>
	public static class SysSysxmlfacetTraits
	{
		public const string FULL_NAME = "[sys].[sysxmlfacet]";
		public const int ID = 92;
		public const string SCHEMA = "sys";
		public const string NAME = "sysxmlfacet";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		public const int COMPID_COLUMN_ID = 1;
		public const int ORD_COLUMN_ID = 2;
		public const int KIND_COLUMN_ID = 3;
		public const int STATUS_COLUMN_ID = 4;
		public const int DFLT_COLUMN_ID = 5;

	}

	/// <summary>
	/// Describes sys.sysxmlplacement with seven column ids. SysXmlSchemaComponentPlacementsTraits
	/// also has seven, but its names differ at every position. Pick constants by class and name,
	/// never by matching positions across the two.
	/// </summary>
	public static class SysSysxmlplacementTraits
	{
		public const string FULL_NAME = "[sys].[sysxmlplacement]";
		public const int ID = 93;
		public const string SCHEMA = "sys";
		public const string NAME = "sysxmlplacement";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		public const int PLACINGID_COLUMN_ID = 1;
		public const int ORDINAL_COLUMN_ID = 2;
		public const int PLACEDID_COLUMN_ID = 3;
		public const int STATUS_COLUMN_ID = 4;
		public const int MINOCCUR_COLUMN_ID = 5;
		public const int MAXOCCUR_COLUMN_ID = 6;
		public const int DEFVAL_COLUMN_ID = 7;

	}

	/// <summary>
	/// Describes sys.sysxprops with five column ids: CLASS, ID, SUBID, NAME and VALUE at 1 through
	/// 5.
	/// </summary>
	public static class SysSysxpropsTraits
	{
		public const string FULL_NAME = "[sys].[sysxprops]";
		public const int ID = 49;
		public const string SCHEMA = "sys";
		public const string NAME = "sysxprops";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		public const int CLASS_COLUMN_ID = 1;
		/// <summary>
		/// The column named ID sits at ordinal 2 here, not 1 as in SysSysxsrvsTraits and
		/// SysTracesTraits, so the same column name does not imply the same ordinal across classes.
		/// </summary>
		public const int ID_COLUMN_ID = 2;
		public const int SUBID_COLUMN_ID = 3;
		public const int NAME_COLUMN_ID = 4;
		public const int VALUE_COLUMN_ID = 5;

	}

	/// <summary>
	/// Describes sys.sysxsrvs with ten column ids, from ID at 1 to QUERYTIMEOUT at 10. Its identity
	/// and flag constants follow the "S" pattern.
	/// </summary>
	public static class SysSysxsrvsTraits
	{
		public const string FULL_NAME = "[sys].[sysxsrvs]";
		public const int ID = 43;
		public const string SCHEMA = "sys";
		public const string NAME = "sysxsrvs";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		public const int ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int PRODUCT_COLUMN_ID = 3;
		public const int PROVIDER_COLUMN_ID = 4;
		public const int STATUS_COLUMN_ID = 5;
		public const int MODATE_COLUMN_ID = 6;
		public const int CATALOG_COLUMN_ID = 7;
		public const int CID_COLUMN_ID = 8;
		public const int CONNECTTIMEOUT_COLUMN_ID = 9;
		public const int QUERYTIMEOUT_COLUMN_ID = 10;

	}

	/// <summary>
	/// Describes the view sys.table_types and is the first "V" class in the file. Every view class
	/// pairs TYPE "V" with a negative ID and all four flags false. Columns 1 to 15 match
	/// SysTypesTraits name for name and number for number. TYPE_TABLE_OBJECT_ID at 16 exists only
	/// here.
	/// </summary>
	public static class SysTableTypesTraits
	{
		public const string FULL_NAME = "[sys].[table_types]";
		public const int ID = -494;
		public const string SCHEMA = "sys";
		public const string NAME = "table_types";
		public const string TYPE = "V";
		/// <summary>
		/// All four flags are false in every "V" class here, which sets views apart from the "S"
		/// classes where all four are true.
		/// </summary>
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int NAME_COLUMN_ID = 1;
		public const int SYSTEM_TYPE_ID_COLUMN_ID = 2;
		public const int USER_TYPE_ID_COLUMN_ID = 3;
		public const int SCHEMA_ID_COLUMN_ID = 4;
		public const int PRINCIPAL_ID_COLUMN_ID = 5;
		public const int MAX_LENGTH_COLUMN_ID = 6;
		public const int PRECISION_COLUMN_ID = 7;
		public const int SCALE_COLUMN_ID = 8;
		public const int COLLATION_NAME_COLUMN_ID = 9;
		public const int IS_NULLABLE_COLUMN_ID = 10;
		public const int IS_USER_DEFINED_COLUMN_ID = 11;
		public const int IS_ASSEMBLY_TYPE_COLUMN_ID = 12;
		public const int DEFAULT_OBJECT_ID_COLUMN_ID = 13;
		public const int RULE_OBJECT_ID_COLUMN_ID = 14;
		public const int IS_TABLE_TYPE_COLUMN_ID = 15;
		/// <summary>
		/// This ordinal is the one place the layout goes past SysTypesTraits. Code written against
		/// the types layout can read columns 1 to 15 of this view with the same numbers.
		/// </summary>
		public const int TYPE_TABLE_OBJECT_ID_COLUMN_ID = 16;

	}

	/// <summary>
	/// Describes sys.tables with twenty-seven column ids. Columns 1 to 12, NAME through
	/// IS_SCHEMA_PUBLISHED, have the same names and numbers as in SysViewsTraits. From 13 on the
	/// two differ: LOB_DATA_SPACE_ID is 13 here, where views has IS_REPLICATED.
	/// </summary>
	public static class SysTablesTraits
	{
		public const string FULL_NAME = "[sys].[tables]";
		public const int ID = -386;
		public const string SCHEMA = "sys";
		public const string NAME = "tables";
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
		public const int LOB_DATA_SPACE_ID_COLUMN_ID = 13;
		public const int FILESTREAM_DATA_SPACE_ID_COLUMN_ID = 14;
		public const int MAX_COLUMN_ID_USED_COLUMN_ID = 15;
		public const int LOCK_ON_BULK_LOAD_COLUMN_ID = 16;
		public const int USES_ANSI_NULLS_COLUMN_ID = 17;
		/// <summary>
		/// IS_REPLICATED is 18 here but 13 in SysViewsTraits. Code shared between tables and views
		/// must take this ordinal from the matching class.
		/// </summary>
		public const int IS_REPLICATED_COLUMN_ID = 18;
		public const int HAS_REPLICATION_FILTER_COLUMN_ID = 19;
		public const int IS_MERGE_PUBLISHED_COLUMN_ID = 20;
		public const int IS_SYNC_TRAN_SUBSCRIBED_COLUMN_ID = 21;
		public const int HAS_UNCHECKED_ASSEMBLY_DATA_COLUMN_ID = 22;
		public const int TEXT_IN_ROW_LIMIT_COLUMN_ID = 23;
		public const int LARGE_VALUE_TYPES_OUT_OF_ROW_COLUMN_ID = 24;
		/// <summary>
		/// IS_TRACKED_BY_CDC is 25 here and 19 in SysViewsTraits, another column whose ordinal
		/// differs between the two classes.
		/// </summary>
		public const int IS_TRACKED_BY_CDC_COLUMN_ID = 25;
		public const int LOCK_ESCALATION_COLUMN_ID = 26;
		public const int LOCK_ESCALATION_DESC_COLUMN_ID = 27;

	}

	/// <summary>
	/// Describes sys.tcp_endpoints with thirteen column ids. Columns 1 to 10, NAME through
	/// IS_ADMIN_ENDPOINT, match SysViaEndpointsTraits exactly.
	/// </summary>
	public static class SysTcpEndpointsTraits
	{
		public const string FULL_NAME = "[sys].[tcp_endpoints]";
		public const int ID = -228;
		public const string SCHEMA = "sys";
		public const string NAME = "tcp_endpoints";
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
		/// <summary>
		/// At ordinal 11 the two endpoint classes diverge: PORT here, DISCRIMINATOR in
		/// SysViaEndpointsTraits. IS_DYNAMIC_PORT at 12 and IP_ADDRESS at 13 have no counterpart
		/// there.
		/// </summary>
		public const int PORT_COLUMN_ID = 11;
		public const int IS_DYNAMIC_PORT_COLUMN_ID = 12;
		public const int IP_ADDRESS_COLUMN_ID = 13;

	}

	/// <summary>
	/// Describes sys.trace_categories with three column ids. CATEGORY_ID is 1 here but 2 in
	/// SysTraceEventsTraits, so the same name has a different ordinal in each class.
	/// </summary>
	public static class SysTraceCategoriesTraits
	{
		public const string FULL_NAME = "[sys].[trace_categories]";
		/// <summary>
		/// The ID is an opaque literal compared as an int. Nothing in this file derives it or
		/// relates it to the other ids.
		/// </summary>
		public const int ID = -255560655;
		public const string SCHEMA = "sys";
		public const string NAME = "trace_categories";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int CATEGORY_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int TYPE_COLUMN_ID = 3;

	}

	/// <summary>
	/// Describes sys.trace_columns with seven column ids. TRACE_COLUMN_ID is 1 here but 2 in both
	/// SysTraceEventBindingsTraits and SysTraceSubclassValuesTraits.
	/// </summary>
	public static class SysTraceColumnsTraits
	{
		public const string FULL_NAME = "[sys].[trace_columns]";
		public const int ID = -392289513;
		public const string SCHEMA = "sys";
		public const string NAME = "trace_columns";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int TRACE_COLUMN_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int TYPE_NAME_COLUMN_ID = 3;
		public const int MAX_SIZE_COLUMN_ID = 4;
		public const int IS_FILTERABLE_COLUMN_ID = 5;
		public const int IS_REPEATABLE_COLUMN_ID = 6;
		public const int IS_REPEATED_BASE_COLUMN_ID = 7;

	}

	/// <summary>
	/// Describes sys.trace_event_bindings, which has only two column ids: TRACE_EVENT_ID at 1 and
	/// TRACE_COLUMN_ID at 2.
	/// </summary>
	public static class SysTraceEventBindingsTraits
	{
		public const string FULL_NAME = "[sys].[trace_event_bindings]";
		public const int ID = -495107132;
		public const string SCHEMA = "sys";
		public const string NAME = "trace_event_bindings";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int TRACE_EVENT_ID_COLUMN_ID = 1;
		public const int TRACE_COLUMN_ID_COLUMN_ID = 2;

	}

	/// <summary>
	/// Describes sys.trace_events with three column ids. TRACE_EVENT_ID is 1 here, as it is in
	/// SysTraceEventBindingsTraits and SysTraceSubclassValuesTraits.
	/// </summary>
	public static class SysTraceEventsTraits
	{
		public const string FULL_NAME = "[sys].[trace_events]";
		public const int ID = -486135952;
		public const string SCHEMA = "sys";
		public const string NAME = "trace_events";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int TRACE_EVENT_ID_COLUMN_ID = 1;
		public const int CATEGORY_ID_COLUMN_ID = 2;
		public const int NAME_COLUMN_ID = 3;

	}

	/// <summary>
	/// Describes sys.trace_subclass_values with four column ids. Its first two, TRACE_EVENT_ID and
	/// TRACE_COLUMN_ID, sit at the same ordinals as in SysTraceEventBindingsTraits.
	/// </summary>
	public static class SysTraceSubclassValuesTraits
	{
		public const string FULL_NAME = "[sys].[trace_subclass_values]";
		public const int ID = -171377020;
		public const string SCHEMA = "sys";
		public const string NAME = "trace_subclass_values";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int TRACE_EVENT_ID_COLUMN_ID = 1;
		public const int TRACE_COLUMN_ID_COLUMN_ID = 2;
		public const int SUBCLASS_NAME_COLUMN_ID = 3;
		public const int SUBCLASS_VALUE_COLUMN_ID = 4;

	}

	/// <summary>
	/// Describes sys.traces with eighteen column ids, from ID at 1 to DROPPED_EVENT_COUNT at 18.
	/// </summary>
	public static class SysTracesTraits
	{
		public const string FULL_NAME = "[sys].[traces]";
		public const int ID = -855650752;
		public const string SCHEMA = "sys";
		public const string NAME = "traces";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// ID_COLUMN_ID is the ordinal 1 of the column named ID. The class-level ID above is the
		/// view's own object id.
		/// </summary>
		public const int ID_COLUMN_ID = 1;
		public const int STATUS_COLUMN_ID = 2;
		public const int PATH_COLUMN_ID = 3;
		public const int MAX_SIZE_COLUMN_ID = 4;
		public const int STOP_TIME_COLUMN_ID = 5;
		public const int MAX_FILES_COLUMN_ID = 6;
		public const int IS_ROWSET_COLUMN_ID = 7;
		public const int IS_ROLLOVER_COLUMN_ID = 8;
		public const int IS_SHUTDOWN_COLUMN_ID = 9;
		public const int IS_DEFAULT_COLUMN_ID = 10;
		public const int BUFFER_COUNT_COLUMN_ID = 11;
		public const int BUFFER_SIZE_COLUMN_ID = 12;
		public const int FILE_POSITION_COLUMN_ID = 13;
		public const int READER_SPID_COLUMN_ID = 14;
		public const int START_TIME_COLUMN_ID = 15;
		public const int LAST_EVENT_TIME_COLUMN_ID = 16;
		public const int EVENT_COUNT_COLUMN_ID = 17;
		public const int DROPPED_EVENT_COUNT_COLUMN_ID = 18;

	}

	/// <summary>
	/// Describes sys.transmission_queue with thirteen column ids. None of its ordinals can be
	/// swapped with those of SysSysxmitqueueTraits: the message body, for example, is MESSAGE_BODY
	/// at 11 here and MSGBODY at 20 there.
	/// </summary>
	public static class SysTransmissionQueueTraits
	{
		public const string FULL_NAME = "[sys].[transmission_queue]";
		public const int ID = -462;
		public const string SCHEMA = "sys";
		public const string NAME = "transmission_queue";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int CONVERSATION_HANDLE_COLUMN_ID = 1;
		public const int TO_SERVICE_NAME_COLUMN_ID = 2;
		public const int TO_BROKER_INSTANCE_COLUMN_ID = 3;
		public const int FROM_SERVICE_NAME_COLUMN_ID = 4;
		public const int SERVICE_CONTRACT_NAME_COLUMN_ID = 5;
		public const int ENQUEUE_TIME_COLUMN_ID = 6;
		public const int MESSAGE_SEQUENCE_NUMBER_COLUMN_ID = 7;
		public const int MESSAGE_TYPE_NAME_COLUMN_ID = 8;
		public const int IS_CONVERSATION_ERROR_COLUMN_ID = 9;
		public const int IS_END_OF_DIALOG_COLUMN_ID = 10;
		public const int MESSAGE_BODY_COLUMN_ID = 11;
		public const int TRANSMISSION_STATUS_COLUMN_ID = 12;
		public const int PRIORITY_COLUMN_ID = 13;

	}

	/// <summary>
	/// Describes sys.trigger_event_types with three column ids. TYPE is 1 here, 2 in
	/// SysTriggerEventsTraits and 6 in SysTriggersTraits, so these ordinals hold only within their
	/// own class.
	/// </summary>
	public static class SysTriggerEventTypesTraits
	{
		public const string FULL_NAME = "[sys].[trigger_event_types]";
		public const int ID = -895863199;
		public const string SCHEMA = "sys";
		public const string NAME = "trigger_event_types";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int TYPE_COLUMN_ID = 1;
		public const int TYPE_NAME_COLUMN_ID = 2;
		public const int PARENT_TYPE_COLUMN_ID = 3;

	}

	/// <summary>
	/// Describes sys.trigger_events with seven column ids, from OBJECT_ID at 1 to
	/// EVENT_GROUP_TYPE_DESC at 7.
	/// </summary>
	public static class SysTriggerEventsTraits
	{
		public const string FULL_NAME = "[sys].[trigger_events]";
		public const int ID = -415;
		public const string SCHEMA = "sys";
		public const string NAME = "trigger_events";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int TYPE_COLUMN_ID = 2;
		public const int TYPE_DESC_COLUMN_ID = 3;
		public const int IS_FIRST_COLUMN_ID = 4;
		public const int IS_LAST_COLUMN_ID = 5;
		public const int EVENT_GROUP_TYPE_COLUMN_ID = 6;
		public const int EVENT_GROUP_TYPE_DESC_COLUMN_ID = 7;

	}

	/// <summary>
	/// Describes sys.triggers with thirteen column ids. NAME and OBJECT_ID come first, in the same
	/// order as in SysTablesTraits and SysViewsTraits, but PARENT_CLASS at 3 breaks the match from
	/// there on.
	/// </summary>
	public static class SysTriggersTraits
	{
		public const string FULL_NAME = "[sys].[triggers]";
		public const int ID = -412;
		public const string SCHEMA = "sys";
		public const string NAME = "triggers";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int NAME_COLUMN_ID = 1;
		public const int OBJECT_ID_COLUMN_ID = 2;
		public const int PARENT_CLASS_COLUMN_ID = 3;
		public const int PARENT_CLASS_DESC_COLUMN_ID = 4;
		public const int PARENT_ID_COLUMN_ID = 5;
		public const int TYPE_COLUMN_ID = 6;
		public const int TYPE_DESC_COLUMN_ID = 7;
		public const int CREATE_DATE_COLUMN_ID = 8;
		public const int MODIFY_DATE_COLUMN_ID = 9;
		public const int IS_MS_SHIPPED_COLUMN_ID = 10;
		public const int IS_DISABLED_COLUMN_ID = 11;
		public const int IS_NOT_FOR_REPLICATION_COLUMN_ID = 12;
		public const int IS_INSTEAD_OF_TRIGGER_COLUMN_ID = 13;

	}

	/// <summary>
	/// Describes sys.type_assembly_usages, which has two column ids. USER_TYPE_ID is 1 here but 3
	/// in SysTypesTraits and SysTableTypesTraits.
	/// </summary>
	public static class SysTypeAssemblyUsagesTraits
	{
		public const string FULL_NAME = "[sys].[type_assembly_usages]";
		public const int ID = -483;
		public const string SCHEMA = "sys";
		public const string NAME = "type_assembly_usages";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int USER_TYPE_ID_COLUMN_ID = 1;
		public const int ASSEMBLY_ID_COLUMN_ID = 2;

	}

	/// <summary>
	/// Describes sys.types with fifteen column ids. These are the first fifteen of
	/// SysTableTypesTraits, so a change to one class's ordinals should be checked against the
	/// other.
	/// </summary>
	public static class SysTypesTraits
	{
		public const string FULL_NAME = "[sys].[types]";
		public const int ID = -423;
		public const string SCHEMA = "sys";
		public const string NAME = "types";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int NAME_COLUMN_ID = 1;
		public const int SYSTEM_TYPE_ID_COLUMN_ID = 2;
		public const int USER_TYPE_ID_COLUMN_ID = 3;
		public const int SCHEMA_ID_COLUMN_ID = 4;
		public const int PRINCIPAL_ID_COLUMN_ID = 5;
		public const int MAX_LENGTH_COLUMN_ID = 6;
		public const int PRECISION_COLUMN_ID = 7;
		public const int SCALE_COLUMN_ID = 8;
		public const int COLLATION_NAME_COLUMN_ID = 9;
		public const int IS_NULLABLE_COLUMN_ID = 10;
		public const int IS_USER_DEFINED_COLUMN_ID = 11;
		public const int IS_ASSEMBLY_TYPE_COLUMN_ID = 12;
		public const int DEFAULT_OBJECT_ID_COLUMN_ID = 13;
		public const int RULE_OBJECT_ID_COLUMN_ID = 14;
		public const int IS_TABLE_TYPE_COLUMN_ID = 15;

	}

	/// <summary>
	/// Describes sys.user_token with five column ids: PRINCIPAL_ID, SID, NAME, TYPE and USAGE at 1
	/// through 5.
	/// </summary>
	public static class SysUserTokenTraits
	{
		public const string FULL_NAME = "[sys].[user_token]";
		public const int ID = -651866945;
		public const string SCHEMA = "sys";
		public const string NAME = "user_token";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int PRINCIPAL_ID_COLUMN_ID = 1;
		public const int SID_COLUMN_ID = 2;
		public const int NAME_COLUMN_ID = 3;
		public const int TYPE_COLUMN_ID = 4;
		public const int USAGE_COLUMN_ID = 5;

	}

	/// <summary>
	/// Describes sys.via_endpoints with eleven column ids. It shares 1 to 10 with
	/// SysTcpEndpointsTraits and ends with DISCRIMINATOR at 11.
	/// </summary>
	public static class SysViaEndpointsTraits
	{
		public const string FULL_NAME = "[sys].[via_endpoints]";
		public const int ID = -229;
		public const string SCHEMA = "sys";
		public const string NAME = "via_endpoints";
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
		public const int DISCRIMINATOR_COLUMN_ID = 11;

	}

	/// <summary>
	/// Describes sys.views with nineteen column ids. Columns 1 to 12 match SysTablesTraits, and the
	/// view-only columns HAS_OPAQUE_METADATA, WITH_CHECK_OPTION and IS_DATE_CORRELATION_VIEW come
	/// in at 15, 17 and 18.
	/// </summary>
	public static class SysViewsTraits
	{
		public const string FULL_NAME = "[sys].[views]";
		public const int ID = -387;
		public const string SCHEMA = "sys";
		public const string NAME = "views";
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
		public const int IS_REPLICATED_COLUMN_ID = 13;
		public const int HAS_REPLICATION_FILTER_COLUMN_ID = 14;
		public const int HAS_OPAQUE_METADATA_COLUMN_ID = 15;
		public const int HAS_UNCHECKED_ASSEMBLY_DATA_COLUMN_ID = 16;
		public const int WITH_CHECK_OPTION_COLUMN_ID = 17;
		public const int IS_DATE_CORRELATION_VIEW_COLUMN_ID = 18;
		public const int IS_TRACKED_BY_CDC_COLUMN_ID = 19;

	}

	/// <summary>
	/// Describes sys.xml_indexes with twenty-one column ids. OBJECT_ID comes first and NAME second,
	/// the reverse of the order in SysTablesTraits and SysViewsTraits.
	/// </summary>
	public static class SysXmlIndexesTraits
	{
		public const string FULL_NAME = "[sys].[xml_indexes]";
		public const int ID = -398;
		public const string SCHEMA = "sys";
		public const string NAME = "xml_indexes";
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
		/// <summary>
		/// USING_XML_INDEX_ID, SECONDARY_TYPE and SECONDARY_TYPE_DESC at 17 to 19 come before
		/// HAS_FILTER and FILTER_DEFINITION, which end the layout at 21.
		/// </summary>
		public const int USING_XML_INDEX_ID_COLUMN_ID = 17;
		public const int SECONDARY_TYPE_COLUMN_ID = 18;
		public const int SECONDARY_TYPE_DESC_COLUMN_ID = 19;
		public const int HAS_FILTER_COLUMN_ID = 20;
		public const int FILTER_DEFINITION_COLUMN_ID = 21;

	}

	/// <summary>
	/// Describes sys.xml_schema_attributes with sixteen column ids. XML_COMPONENT_ID is 1 here and
	/// also 1 in SysXmlSchemaComponentPlacementsTraits.
	/// </summary>
	public static class SysXmlSchemaAttributesTraits
	{
		public const string FULL_NAME = "[sys].[xml_schema_attributes]";
		public const int ID = -456;
		public const string SCHEMA = "sys";
		public const string NAME = "xml_schema_attributes";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int XML_COMPONENT_ID_COLUMN_ID = 1;
		public const int XML_COLLECTION_ID_COLUMN_ID = 2;
		public const int XML_NAMESPACE_ID_COLUMN_ID = 3;
		public const int IS_QUALIFIED_COLUMN_ID = 4;
		public const int NAME_COLUMN_ID = 5;
		public const int SYMBOL_SPACE_COLUMN_ID = 6;
		public const int SYMBOL_SPACE_DESC_COLUMN_ID = 7;
		public const int KIND_COLUMN_ID = 8;
		public const int KIND_DESC_COLUMN_ID = 9;
		public const int DERIVATION_COLUMN_ID = 10;
		public const int DERIVATION_DESC_COLUMN_ID = 11;
		public const int BASE_XML_COMPONENT_ID_COLUMN_ID = 12;
		public const int SCOPING_XML_COMPONENT_ID_COLUMN_ID = 13;
		public const int IS_DEFAULT_FIXED_COLUMN_ID = 14;
		public const int MUST_BE_QUALIFIED_COLUMN_ID = 15;
		public const int DEFAULT_VALUE_COLUMN_ID = 16;

	}

	/// <summary>
	/// Describes sys.xml_schema_collections with six column ids. XML_COLLECTION_ID is 1 here but 2
	/// in SysXmlSchemaAttributesTraits.
	/// </summary>
	public static class SysXmlSchemaCollectionsTraits
	{
		public const string FULL_NAME = "[sys].[xml_schema_collections]";
		public const int ID = -463;
		public const string SCHEMA = "sys";
		public const string NAME = "xml_schema_collections";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int XML_COLLECTION_ID_COLUMN_ID = 1;
		public const int SCHEMA_ID_COLUMN_ID = 2;
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
		public const int NAME_COLUMN_ID = 4;
		public const int CREATE_DATE_COLUMN_ID = 5;
		public const int MODIFY_DATE_COLUMN_ID = 6;

	}

	/// <summary>
	/// Describes sys.xml_schema_component_placements with seven column ids, from XML_COMPONENT_ID
	/// at 1 to DEFAULT_VALUE at 7. It is the last class in the namespace.
	/// </summary>
	public static class SysXmlSchemaComponentPlacementsTraits
	{
		public const string FULL_NAME = "[sys].[xml_schema_component_placements]";
		public const int ID = -459;
		public const string SCHEMA = "sys";
		public const string NAME = "xml_schema_component_placements";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int XML_COMPONENT_ID_COLUMN_ID = 1;
		public const int PLACEMENT_ID_COLUMN_ID = 2;
		public const int PLACED_XML_COMPONENT_ID_COLUMN_ID = 3;
		public const int IS_DEFAULT_FIXED_COLUMN_ID = 4;
		/// <summary>
		/// The names MIN_OCCURENCES and MAX_OCCURENCES at 5 and 6 are spelled as they stand.
		/// Renaming them changes every caller that refers to them.
		/// </summary>
		public const int MIN_OCCURENCES_COLUMN_ID = 5;
		public const int MAX_OCCURENCES_COLUMN_ID = 6;
		public const int DEFAULT_VALUE_COLUMN_ID = 7;

	}

}

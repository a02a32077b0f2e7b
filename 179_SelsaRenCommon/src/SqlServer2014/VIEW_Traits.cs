/*
 * Fixed metadata for a set of objects in the sys schema, one static class per object, with nothing
 * to call or initialise. Each class pairs an object's bracketed full name, schema, name, numeric
 * ID and one-letter type with four flags and a column number for each of its columns, counted from
 * 1 in declared order. Nothing is computed at run time, so the classes share no state and need no
 * call order. Every member is a const, so its value is copied into each caller's compiled code,
 * and a changed number reaches callers only once they are rebuilt. The two entries typed "S" set
 * all four flags true, and the entries typed "V" set all four false.
 */
using System;

namespace SelsaRen.Common.SqlServer2014
{
	/// <summary>
	/// Columns run from 1 to 5 in declared order with no gaps, so CLASS_COLUMN_ID 1 is the first
	/// column and VALUE_COLUMN_ID 5 the last. Int32 in this block and in every later block resolves
	/// through the single using directive at the top of the file, which covers all of the namespace
	/// blocks below.
	/// </summary>
	public static class SysSysxpropsTraits
	{
		/// <summary>
		/// FULL_NAME is SCHEMA and NAME, each wrapped in square brackets and joined by a dot: "sys"
		/// and "sysxprops" give "[sys].[sysxprops]". Every class below keeps this form, so any edit
		/// to NAME or SCHEMA needs the same edit here.
		/// </summary>
		public const string FULL_NAME = "[sys].[sysxprops]";
		/// <summary>
		/// The ID is stored as written, not derived from the name, and no two classes in this file
		/// share an ID. The two "S" entries carry positive IDs, and every "V" entry carries a
		/// negative one.
		/// </summary>
		public const Int32 ID = 49;
		public const string SCHEMA = "sys";
		public const string NAME = "sysxprops";
		/// <summary>
		/// TYPE is a one-letter code: "S" here and in SysSysxsrvsTraits, and "V" for every other
		/// class in this file.
		/// </summary>
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		/// <summary>
		/// All four flags are true here, and in this file they are true only for the two "S"
		/// entries, so testing any one of the four flags picks out the same two classes.
		/// </summary>
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const Int32 CLASS_COLUMN_ID = 1;
		/// <summary>
		/// ID_COLUMN_ID is the position of a column named ID, here 2, and is unrelated to the
		/// constant ID above (49), which is the object's own number.
		/// </summary>
		public const Int32 ID_COLUMN_ID = 2;
		public const Int32 SUBID_COLUMN_ID = 3;
		/// <summary>
		/// NAME_COLUMN_ID is 4 here but 2 in the next class and 1 in several of the views, so a
		/// column number only means something together with the class it comes from.
		/// </summary>
		public const Int32 NAME_COLUMN_ID = 4;
		public const Int32 VALUE_COLUMN_ID = 5;
	}
}
namespace SelsaRen.Common.SqlServer2014
{
	/// <summary>
	/// Ten columns, numbered 1 to 10. ID comes first here, while the previous class puts CLASS
	/// before it, so ID_COLUMN_ID is 1 here and 2 there.
	/// </summary>
	public static class SysSysxsrvsTraits
	{
		public const string FULL_NAME = "[sys].[sysxsrvs]";
		public const Int32 ID = 43;
		public const string SCHEMA = "sys";
		public const string NAME = "sysxsrvs";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const Int32 ID_COLUMN_ID = 1;
		public const Int32 NAME_COLUMN_ID = 2;
		public const Int32 PRODUCT_COLUMN_ID = 3;
		public const Int32 PROVIDER_COLUMN_ID = 4;
		public const Int32 STATUS_COLUMN_ID = 5;
		public const Int32 MODATE_COLUMN_ID = 6;
		public const Int32 CATALOG_COLUMN_ID = 7;
		public const Int32 CID_COLUMN_ID = 8;
		public const Int32 CONNECTTIMEOUT_COLUMN_ID = 9;
		public const Int32 QUERYTIMEOUT_COLUMN_ID = 10;
	}
}
namespace SelsaRen.Common.SqlServer2014
{
	/// <summary>
	/// Columns 1 to 15 match SysTypesTraits name for name and number for number.
	/// TYPE_TABLE_OBJECT_ID at 16 and IS_MEMORY_OPTIMIZED at 17 come after them, so for the fifteen
	/// shared columns either class's numbers locate the same position.
	/// </summary>
	public static class SysTableTypesTraits
	{
		public const string FULL_NAME = "[sys].[table_types]";
		public const Int32 ID = -494;
		public const string SCHEMA = "sys";
		public const string NAME = "table_types";
		/// <summary>
		/// A "V" entry with all four flags false, the pattern every class from here to the end of
		/// the file follows.
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const Int32 NAME_COLUMN_ID = 1;
		public const Int32 SYSTEM_TYPE_ID_COLUMN_ID = 2;
		public const Int32 USER_TYPE_ID_COLUMN_ID = 3;
		public const Int32 SCHEMA_ID_COLUMN_ID = 4;
		public const Int32 PRINCIPAL_ID_COLUMN_ID = 5;
		public const Int32 MAX_LENGTH_COLUMN_ID = 6;
		public const Int32 PRECISION_COLUMN_ID = 7;
		public const Int32 SCALE_COLUMN_ID = 8;
		public const Int32 COLLATION_NAME_COLUMN_ID = 9;
		public const Int32 IS_NULLABLE_COLUMN_ID = 10;
		public const Int32 IS_USER_DEFINED_COLUMN_ID = 11;
		public const Int32 IS_ASSEMBLY_TYPE_COLUMN_ID = 12;
		public const Int32 DEFAULT_OBJECT_ID_COLUMN_ID = 13;
		public const Int32 RULE_OBJECT_ID_COLUMN_ID = 14;
		public const Int32 IS_TABLE_TYPE_COLUMN_ID = 15;
		public const Int32 TYPE_TABLE_OBJECT_ID_COLUMN_ID = 16;
		public const Int32 IS_MEMORY_OPTIMIZED_COLUMN_ID = 17;
	}
}
namespace SelsaRen.Common.SqlServer2014
{
	/// <summary>
	/// With 31 columns, this is the longest list in the file. Columns 1 to 12, NAME through
	/// IS_SCHEMA_PUBLISHED, carry the same numbers in SysViewsTraits. From 13 on the two lists
	/// part, so a number taken from one class cannot be reused for the other beyond column 12.
	/// </summary>
	public static class SysTablesTraits
	{
		public const string FULL_NAME = "[sys].[tables]";
		public const Int32 ID = -386;
		public const string SCHEMA = "sys";
		public const string NAME = "tables";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const Int32 NAME_COLUMN_ID = 1;
		public const Int32 OBJECT_ID_COLUMN_ID = 2;
		public const Int32 PRINCIPAL_ID_COLUMN_ID = 3;
		public const Int32 SCHEMA_ID_COLUMN_ID = 4;
		public const Int32 PARENT_OBJECT_ID_COLUMN_ID = 5;
		public const Int32 TYPE_COLUMN_ID = 6;
		public const Int32 TYPE_DESC_COLUMN_ID = 7;
		public const Int32 CREATE_DATE_COLUMN_ID = 8;
		public const Int32 MODIFY_DATE_COLUMN_ID = 9;
		public const Int32 IS_MS_SHIPPED_COLUMN_ID = 10;
		public const Int32 IS_PUBLISHED_COLUMN_ID = 11;
		public const Int32 IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
		public const Int32 LOB_DATA_SPACE_ID_COLUMN_ID = 13;
		public const Int32 FILESTREAM_DATA_SPACE_ID_COLUMN_ID = 14;
		public const Int32 MAX_COLUMN_ID_USED_COLUMN_ID = 15;
		public const Int32 LOCK_ON_BULK_LOAD_COLUMN_ID = 16;
		public const Int32 USES_ANSI_NULLS_COLUMN_ID = 17;
		/// <summary>
		/// IS_REPLICATED_COLUMN_ID 18 and HAS_REPLICATION_FILTER_COLUMN_ID 19 sit five places later
		/// than their counterparts in SysViewsTraits, 13 and 14, because this class has its own
		/// columns 13 to 17 in between.
		/// </summary>
		public const Int32 IS_REPLICATED_COLUMN_ID = 18;
		public const Int32 HAS_REPLICATION_FILTER_COLUMN_ID = 19;
		public const Int32 IS_MERGE_PUBLISHED_COLUMN_ID = 20;
		public const Int32 IS_SYNC_TRAN_SUBSCRIBED_COLUMN_ID = 21;
		public const Int32 HAS_UNCHECKED_ASSEMBLY_DATA_COLUMN_ID = 22;
		public const Int32 TEXT_IN_ROW_LIMIT_COLUMN_ID = 23;
		public const Int32 LARGE_VALUE_TYPES_OUT_OF_ROW_COLUMN_ID = 24;
		public const Int32 IS_TRACKED_BY_CDC_COLUMN_ID = 25;
		public const Int32 LOCK_ESCALATION_COLUMN_ID = 26;
		public const Int32 LOCK_ESCALATION_DESC_COLUMN_ID = 27;
		public const Int32 IS_FILETABLE_COLUMN_ID = 28;
		public const Int32 IS_MEMORY_OPTIMIZED_COLUMN_ID = 29;
		public const Int32 DURABILITY_COLUMN_ID = 30;
		public const Int32 DURABILITY_DESC_COLUMN_ID = 31;
	}
}
namespace SelsaRen.Common.SqlServer2014
{
	/// <summary>
	/// Columns 1 to 10 match SysViaEndpointsTraits in name and number. The lists part at 11, which
	/// is PORT here and DISCRIMINATOR there, and this class adds IS_DYNAMIC_PORT at 12 and
	/// IP_ADDRESS at 13.
	/// </summary>
	public static class SysTcpEndpointsTraits
	{
		public const string FULL_NAME = "[sys].[tcp_endpoints]";
		public const Int32 ID = -228;
		public const string SCHEMA = "sys";
		public const string NAME = "tcp_endpoints";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const Int32 NAME_COLUMN_ID = 1;
		public const Int32 ENDPOINT_ID_COLUMN_ID = 2;
		public const Int32 PRINCIPAL_ID_COLUMN_ID = 3;
		public const Int32 PROTOCOL_COLUMN_ID = 4;
		public const Int32 PROTOCOL_DESC_COLUMN_ID = 5;
		public const Int32 TYPE_COLUMN_ID = 6;
		public const Int32 TYPE_DESC_COLUMN_ID = 7;
		public const Int32 STATE_COLUMN_ID = 8;
		public const Int32 STATE_DESC_COLUMN_ID = 9;
		public const Int32 IS_ADMIN_ENDPOINT_COLUMN_ID = 10;
		public const Int32 PORT_COLUMN_ID = 11;
		public const Int32 IS_DYNAMIC_PORT_COLUMN_ID = 12;
		public const Int32 IP_ADDRESS_COLUMN_ID = 13;
	}
}
namespace SelsaRen.Common.SqlServer2014
{
	/// <summary>
	/// CATEGORY_ID is column 1 here, but the column of the same name in SysTraceEventsTraits is 2,
	/// so the two numbers must be taken from the class of the object being read.
	/// </summary>
	public static class SysTraceCategoriesTraits
	{
		public const string FULL_NAME = "[sys].[trace_categories]";
		public const Int32 ID = -255560655;
		public const string SCHEMA = "sys";
		public const string NAME = "trace_categories";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const Int32 CATEGORY_ID_COLUMN_ID = 1;
		public const Int32 NAME_COLUMN_ID = 2;
		public const Int32 TYPE_COLUMN_ID = 3;
	}
}
namespace SelsaRen.Common.SqlServer2014
{
	/// <summary>
	/// TRACE_COLUMN_ID is column 1 here but column 2 in SysTraceEventBindingsTraits and
	/// SysTraceSubclassValuesTraits, where TRACE_EVENT_ID holds column 1.
	/// </summary>
	public static class SysTraceColumnsTraits
	{
		public const string FULL_NAME = "[sys].[trace_columns]";
		public const Int32 ID = -392289513;
		public const string SCHEMA = "sys";
		public const string NAME = "trace_columns";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const Int32 TRACE_COLUMN_ID_COLUMN_ID = 1;
		public const Int32 NAME_COLUMN_ID = 2;
		public const Int32 TYPE_NAME_COLUMN_ID = 3;
		public const Int32 MAX_SIZE_COLUMN_ID = 4;
		public const Int32 IS_FILTERABLE_COLUMN_ID = 5;
		public const Int32 IS_REPEATABLE_COLUMN_ID = 6;
		public const Int32 IS_REPEATED_BASE_COLUMN_ID = 7;
	}
}
namespace SelsaRen.Common.SqlServer2014
{
	/// <summary>
	/// Only two columns: TRACE_EVENT_ID at 1 and TRACE_COLUMN_ID at 2. These are the same two
	/// numbers that open SysTraceSubclassValuesTraits.
	/// </summary>
	public static class SysTraceEventBindingsTraits
	{
		public const string FULL_NAME = "[sys].[trace_event_bindings]";
		public const Int32 ID = -495107132;
		public const string SCHEMA = "sys";
		public const string NAME = "trace_event_bindings";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const Int32 TRACE_EVENT_ID_COLUMN_ID = 1;
		public const Int32 TRACE_COLUMN_ID_COLUMN_ID = 2;
	}
}
namespace SelsaRen.Common.SqlServer2014
{
	/// <summary>
	/// TRACE_EVENT_ID is 1 here, as in the binding and subclass classes. CATEGORY_ID at 2 pushes
	/// NAME to 3, while NAME is 2 in SysTraceCategoriesTraits and SysTraceColumnsTraits.
	/// </summary>
	public static class SysTraceEventsTraits
	{
		public const string FULL_NAME = "[sys].[trace_events]";
		public const Int32 ID = -486135952;
		public const string SCHEMA = "sys";
		public const string NAME = "trace_events";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const Int32 TRACE_EVENT_ID_COLUMN_ID = 1;
		public const Int32 CATEGORY_ID_COLUMN_ID = 2;
		public const Int32 NAME_COLUMN_ID = 3;
	}
}
namespace SelsaRen.Common.SqlServer2014
{
	/// <summary>
	/// After the two identifier columns shared with SysTraceEventBindingsTraits, SUBCLASS_NAME is 3
	/// and SUBCLASS_VALUE is 4, closing the list at four columns.
	/// </summary>
	public static class SysTraceSubclassValuesTraits
	{
		public const string FULL_NAME = "[sys].[trace_subclass_values]";
		public const Int32 ID = -171377020;
		public const string SCHEMA = "sys";
		public const string NAME = "trace_subclass_values";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const Int32 TRACE_EVENT_ID_COLUMN_ID = 1;
		public const Int32 TRACE_COLUMN_ID_COLUMN_ID = 2;
		public const Int32 SUBCLASS_NAME_COLUMN_ID = 3;
		public const Int32 SUBCLASS_VALUE_COLUMN_ID = 4;
	}
}
namespace SelsaRen.Common.SqlServer2014
{
	/// <summary>
	/// Eighteen columns, from ID at 1 to DROPPED_EVENT_COUNT at 18, numbered without gaps.
	/// </summary>
	public static class SysTracesTraits
	{
		public const string FULL_NAME = "[sys].[traces]";
		public const Int32 ID = -855650752;
		public const string SCHEMA = "sys";
		public const string NAME = "traces";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// ID_COLUMN_ID 1 is where a column named ID sits. The object's own number is the ID
		/// constant above, so the two are not interchangeable.
		/// </summary>
		public const Int32 ID_COLUMN_ID = 1;
		public const Int32 STATUS_COLUMN_ID = 2;
		public const Int32 PATH_COLUMN_ID = 3;
		public const Int32 MAX_SIZE_COLUMN_ID = 4;
		public const Int32 STOP_TIME_COLUMN_ID = 5;
		public const Int32 MAX_FILES_COLUMN_ID = 6;
		public const Int32 IS_ROWSET_COLUMN_ID = 7;
		public const Int32 IS_ROLLOVER_COLUMN_ID = 8;
		public const Int32 IS_SHUTDOWN_COLUMN_ID = 9;
		public const Int32 IS_DEFAULT_COLUMN_ID = 10;
		public const Int32 BUFFER_COUNT_COLUMN_ID = 11;
		public const Int32 BUFFER_SIZE_COLUMN_ID = 12;
		public const Int32 FILE_POSITION_COLUMN_ID = 13;
		public const Int32 READER_SPID_COLUMN_ID = 14;
		public const Int32 START_TIME_COLUMN_ID = 15;
		public const Int32 LAST_EVENT_TIME_COLUMN_ID = 16;
		public const Int32 EVENT_COUNT_COLUMN_ID = 17;
		public const Int32 DROPPED_EVENT_COUNT_COLUMN_ID = 18;
	}
}
namespace SelsaRen.Common.SqlServer2014
{
	/// <summary>
	/// Thirteen columns, from CONVERSATION_HANDLE at 1 to PRIORITY at 13. MESSAGE_BODY is 11 and
	/// TRANSMISSION_STATUS is 12, just before the last.
	/// </summary>
	public static class SysTransmissionQueueTraits
	{
		public const string FULL_NAME = "[sys].[transmission_queue]";
		public const Int32 ID = -462;
		public const string SCHEMA = "sys";
		public const string NAME = "transmission_queue";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const Int32 CONVERSATION_HANDLE_COLUMN_ID = 1;
		public const Int32 TO_SERVICE_NAME_COLUMN_ID = 2;
		public const Int32 TO_BROKER_INSTANCE_COLUMN_ID = 3;
		public const Int32 FROM_SERVICE_NAME_COLUMN_ID = 4;
		public const Int32 SERVICE_CONTRACT_NAME_COLUMN_ID = 5;
		public const Int32 ENQUEUE_TIME_COLUMN_ID = 6;
		public const Int32 MESSAGE_SEQUENCE_NUMBER_COLUMN_ID = 7;
		public const Int32 MESSAGE_TYPE_NAME_COLUMN_ID = 8;
		public const Int32 IS_CONVERSATION_ERROR_COLUMN_ID = 9;
		public const Int32 IS_END_OF_DIALOG_COLUMN_ID = 10;
		public const Int32 MESSAGE_BODY_COLUMN_ID = 11;
		public const Int32 TRANSMISSION_STATUS_COLUMN_ID = 12;
		public const Int32 PRIORITY_COLUMN_ID = 13;
	}
}
namespace SelsaRen.Common.SqlServer2014
{
	/// <summary>
	/// TYPE is column 1 here, while TYPE is 2 in SysTriggerEventsTraits and 6 in SysTriggersTraits,
	/// so a TYPE_COLUMN_ID read from one of these classes does not locate the column in another.
	/// </summary>
	public static class SysTriggerEventTypesTraits
	{
		public const string FULL_NAME = "[sys].[trigger_event_types]";
		public const Int32 ID = -895863199;
		public const string SCHEMA = "sys";
		public const string NAME = "trigger_event_types";
		/// <summary>
		/// The TYPE constant is this object's own letter, "V", and has no link to TYPE_COLUMN_ID
		/// below, which is the position of a column named type.
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const Int32 TYPE_COLUMN_ID = 1;
		public const Int32 TYPE_NAME_COLUMN_ID = 2;
		public const Int32 PARENT_TYPE_COLUMN_ID = 3;
	}
}
namespace SelsaRen.Common.SqlServer2014
{
	/// <summary>
	/// Eight columns. OBJECT_ID is first here, at 1, unlike SysTriggersTraits, where NAME is 1 and
	/// OBJECT_ID is 2.
	/// </summary>
	public static class SysTriggerEventsTraits
	{
		public const string FULL_NAME = "[sys].[trigger_events]";
		public const Int32 ID = -415;
		public const string SCHEMA = "sys";
		public const string NAME = "trigger_events";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const Int32 OBJECT_ID_COLUMN_ID = 1;
		public const Int32 TYPE_COLUMN_ID = 2;
		public const Int32 TYPE_DESC_COLUMN_ID = 3;
		public const Int32 IS_FIRST_COLUMN_ID = 4;
		public const Int32 IS_LAST_COLUMN_ID = 5;
		public const Int32 EVENT_GROUP_TYPE_COLUMN_ID = 6;
		public const Int32 EVENT_GROUP_TYPE_DESC_COLUMN_ID = 7;
		public const Int32 IS_TRIGGER_EVENT_COLUMN_ID = 8;
	}
}
namespace SelsaRen.Common.SqlServer2014
{
	/// <summary>
	/// Thirteen columns. NAME and OBJECT_ID at 1 and 2 match the tables and views classes, and so
	/// do TYPE, TYPE_DESC, CREATE_DATE, MODIFY_DATE and IS_MS_SHIPPED at 6 to 10. Columns 3 to 5
	/// and 11 to 13 are this class's own.
	/// </summary>
	public static class SysTriggersTraits
	{
		public const string FULL_NAME = "[sys].[triggers]";
		public const Int32 ID = -412;
		public const string SCHEMA = "sys";
		public const string NAME = "triggers";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const Int32 NAME_COLUMN_ID = 1;
		public const Int32 OBJECT_ID_COLUMN_ID = 2;
		public const Int32 PARENT_CLASS_COLUMN_ID = 3;
		public const Int32 PARENT_CLASS_DESC_COLUMN_ID = 4;
		public const Int32 PARENT_ID_COLUMN_ID = 5;
		public const Int32 TYPE_COLUMN_ID = 6;
		public const Int32 TYPE_DESC_COLUMN_ID = 7;
		public const Int32 CREATE_DATE_COLUMN_ID = 8;
		public const Int32 MODIFY_DATE_COLUMN_ID = 9;
		public const Int32 IS_MS_SHIPPED_COLUMN_ID = 10;
		public const Int32 IS_DISABLED_COLUMN_ID = 11;
		public const Int32 IS_NOT_FOR_REPLICATION_COLUMN_ID = 12;
		public const Int32 IS_INSTEAD_OF_TRIGGER_COLUMN_ID = 13;
	}
}
namespace SelsaRen.Common.SqlServer2014
{
	/// <summary>
	/// Two columns. USER_TYPE_ID is 1 here but 3 in SysTypesTraits and SysTableTypesTraits.
	/// </summary>
	public static class SysTypeAssemblyUsagesTraits
	{
		public const string FULL_NAME = "[sys].[type_assembly_usages]";
		public const Int32 ID = -483;
		public const string SCHEMA = "sys";
		public const string NAME = "type_assembly_usages";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const Int32 USER_TYPE_ID_COLUMN_ID = 1;
		public const Int32 ASSEMBLY_ID_COLUMN_ID = 2;
	}
}
namespace SelsaRen.Common.SqlServer2014
{
	/// <summary>
	/// Fifteen columns, ending at IS_TABLE_TYPE. SysTableTypesTraits repeats all fifteen at the
	/// same numbers and adds two more after them.
	/// </summary>
	public static class SysTypesTraits
	{
		public const string FULL_NAME = "[sys].[types]";
		public const Int32 ID = -423;
		public const string SCHEMA = "sys";
		public const string NAME = "types";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const Int32 NAME_COLUMN_ID = 1;
		public const Int32 SYSTEM_TYPE_ID_COLUMN_ID = 2;
		public const Int32 USER_TYPE_ID_COLUMN_ID = 3;
		public const Int32 SCHEMA_ID_COLUMN_ID = 4;
		public const Int32 PRINCIPAL_ID_COLUMN_ID = 5;
		public const Int32 MAX_LENGTH_COLUMN_ID = 6;
		public const Int32 PRECISION_COLUMN_ID = 7;
		public const Int32 SCALE_COLUMN_ID = 8;
		public const Int32 COLLATION_NAME_COLUMN_ID = 9;
		public const Int32 IS_NULLABLE_COLUMN_ID = 10;
		public const Int32 IS_USER_DEFINED_COLUMN_ID = 11;
		public const Int32 IS_ASSEMBLY_TYPE_COLUMN_ID = 12;
		public const Int32 DEFAULT_OBJECT_ID_COLUMN_ID = 13;
		public const Int32 RULE_OBJECT_ID_COLUMN_ID = 14;
		public const Int32 IS_TABLE_TYPE_COLUMN_ID = 15;
	}
}
namespace SelsaRen.Common.SqlServer2014
{
	/// <summary>
	/// PRINCIPAL_ID is column 1 here. It is 3 in the tables, views, endpoint and schema collection
	/// classes and 5 in the two type classes.
	/// </summary>
	public static class SysUserTokenTraits
	{
		public const string FULL_NAME = "[sys].[user_token]";
		public const Int32 ID = -651866945;
		public const string SCHEMA = "sys";
		public const string NAME = "user_token";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const Int32 PRINCIPAL_ID_COLUMN_ID = 1;
		public const Int32 SID_COLUMN_ID = 2;
		public const Int32 NAME_COLUMN_ID = 3;
		public const Int32 TYPE_COLUMN_ID = 4;
		public const Int32 USAGE_COLUMN_ID = 5;
	}
}
namespace SelsaRen.Common.SqlServer2014
{
	/// <summary>
	/// Shares columns 1 to 10 with SysTcpEndpointsTraits. Its eleventh and last column is
	/// DISCRIMINATOR, so it has 11 columns against 13 there.
	/// </summary>
	public static class SysViaEndpointsTraits
	{
		public const string FULL_NAME = "[sys].[via_endpoints]";
		public const Int32 ID = -229;
		public const string SCHEMA = "sys";
		public const string NAME = "via_endpoints";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const Int32 NAME_COLUMN_ID = 1;
		public const Int32 ENDPOINT_ID_COLUMN_ID = 2;
		public const Int32 PRINCIPAL_ID_COLUMN_ID = 3;
		public const Int32 PROTOCOL_COLUMN_ID = 4;
		public const Int32 PROTOCOL_DESC_COLUMN_ID = 5;
		public const Int32 TYPE_COLUMN_ID = 6;
		public const Int32 TYPE_DESC_COLUMN_ID = 7;
		public const Int32 STATE_COLUMN_ID = 8;
		public const Int32 STATE_DESC_COLUMN_ID = 9;
		public const Int32 IS_ADMIN_ENDPOINT_COLUMN_ID = 10;
		public const Int32 DISCRIMINATOR_COLUMN_ID = 11;
	}
}
namespace SelsaRen.Common.SqlServer2014
{
	/// <summary>
	/// Nineteen columns. IS_REPLICATED, HAS_REPLICATION_FILTER and HAS_UNCHECKED_ASSEMBLY_DATA at
	/// 13, 14 and 16, and IS_TRACKED_BY_CDC at 19, have counterparts in SysTablesTraits at 18, 19,
	/// 22 and 25.
	/// </summary>
	public static class SysViewsTraits
	{
		public const string FULL_NAME = "[sys].[views]";
		public const Int32 ID = -387;
		public const string SCHEMA = "sys";
		public const string NAME = "views";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const Int32 NAME_COLUMN_ID = 1;
		public const Int32 OBJECT_ID_COLUMN_ID = 2;
		public const Int32 PRINCIPAL_ID_COLUMN_ID = 3;
		public const Int32 SCHEMA_ID_COLUMN_ID = 4;
		public const Int32 PARENT_OBJECT_ID_COLUMN_ID = 5;
		public const Int32 TYPE_COLUMN_ID = 6;
		public const Int32 TYPE_DESC_COLUMN_ID = 7;
		public const Int32 CREATE_DATE_COLUMN_ID = 8;
		public const Int32 MODIFY_DATE_COLUMN_ID = 9;
		public const Int32 IS_MS_SHIPPED_COLUMN_ID = 10;
		public const Int32 IS_PUBLISHED_COLUMN_ID = 11;
		public const Int32 IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
		public const Int32 IS_REPLICATED_COLUMN_ID = 13;
		public const Int32 HAS_REPLICATION_FILTER_COLUMN_ID = 14;
		public const Int32 HAS_OPAQUE_METADATA_COLUMN_ID = 15;
		public const Int32 HAS_UNCHECKED_ASSEMBLY_DATA_COLUMN_ID = 16;
		public const Int32 WITH_CHECK_OPTION_COLUMN_ID = 17;
		public const Int32 IS_DATE_CORRELATION_VIEW_COLUMN_ID = 18;
		public const Int32 IS_TRACKED_BY_CDC_COLUMN_ID = 19;
	}
}
namespace SelsaRen.Common.SqlServer2014
{
	/// <summary>
	/// Twenty-four columns. OBJECT_ID is 1 and NAME is 2 here, the reverse of the tables, views and
	/// triggers classes, where NAME is 1 and OBJECT_ID is 2.
	/// </summary>
	public static class SysXmlIndexesTraits
	{
		public const string FULL_NAME = "[sys].[xml_indexes]";
		public const Int32 ID = -398;
		public const string SCHEMA = "sys";
		public const string NAME = "xml_indexes";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const Int32 OBJECT_ID_COLUMN_ID = 1;
		public const Int32 NAME_COLUMN_ID = 2;
		public const Int32 INDEX_ID_COLUMN_ID = 3;
		public const Int32 TYPE_COLUMN_ID = 4;
		public const Int32 TYPE_DESC_COLUMN_ID = 5;
		public const Int32 IS_UNIQUE_COLUMN_ID = 6;
		public const Int32 DATA_SPACE_ID_COLUMN_ID = 7;
		public const Int32 IGNORE_DUP_KEY_COLUMN_ID = 8;
		public const Int32 IS_PRIMARY_KEY_COLUMN_ID = 9;
		public const Int32 IS_UNIQUE_CONSTRAINT_COLUMN_ID = 10;
		public const Int32 FILL_FACTOR_COLUMN_ID = 11;
		public const Int32 IS_PADDED_COLUMN_ID = 12;
		public const Int32 IS_DISABLED_COLUMN_ID = 13;
		public const Int32 IS_HYPOTHETICAL_COLUMN_ID = 14;
		public const Int32 ALLOW_ROW_LOCKS_COLUMN_ID = 15;
		public const Int32 ALLOW_PAGE_LOCKS_COLUMN_ID = 16;
		public const Int32 USING_XML_INDEX_ID_COLUMN_ID = 17;
		public const Int32 SECONDARY_TYPE_COLUMN_ID = 18;
		public const Int32 SECONDARY_TYPE_DESC_COLUMN_ID = 19;
		public const Int32 HAS_FILTER_COLUMN_ID = 20;
		public const Int32 FILTER_DEFINITION_COLUMN_ID = 21;
		public const Int32 XML_INDEX_TYPE_COLUMN_ID = 22;
		public const Int32 XML_INDEX_TYPE_DESCRIPTION_COLUMN_ID = 23;
		public const Int32 PATH_ID_COLUMN_ID = 24;
	}
}
namespace SelsaRen.Common.SqlServer2014
{
	/// <summary>
	/// Sixteen columns. Columns 1 to 13 match SysXmlSchemaComponentsTraits and
	/// SysXmlSchemaElementsTraits exactly. After them IS_DEFAULT_FIXED is 14 both here and in the
	/// elements class, but MUST_BE_QUALIFIED is 15 here and 17 there, and DEFAULT_VALUE is 16 here
	/// and 23 there.
	/// </summary>
	public static class SysXmlSchemaAttributesTraits
	{
		public const string FULL_NAME = "[sys].[xml_schema_attributes]";
		public const Int32 ID = -456;
		public const string SCHEMA = "sys";
		public const string NAME = "xml_schema_attributes";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const Int32 XML_COMPONENT_ID_COLUMN_ID = 1;
		public const Int32 XML_COLLECTION_ID_COLUMN_ID = 2;
		public const Int32 XML_NAMESPACE_ID_COLUMN_ID = 3;
		public const Int32 IS_QUALIFIED_COLUMN_ID = 4;
		public const Int32 NAME_COLUMN_ID = 5;
		public const Int32 SYMBOL_SPACE_COLUMN_ID = 6;
		public const Int32 SYMBOL_SPACE_DESC_COLUMN_ID = 7;
		public const Int32 KIND_COLUMN_ID = 8;
		public const Int32 KIND_DESC_COLUMN_ID = 9;
		public const Int32 DERIVATION_COLUMN_ID = 10;
		public const Int32 DERIVATION_DESC_COLUMN_ID = 11;
		public const Int32 BASE_XML_COMPONENT_ID_COLUMN_ID = 12;
		public const Int32 SCOPING_XML_COMPONENT_ID_COLUMN_ID = 13;
		public const Int32 IS_DEFAULT_FIXED_COLUMN_ID = 14;
		public const Int32 MUST_BE_QUALIFIED_COLUMN_ID = 15;
		public const Int32 DEFAULT_VALUE_COLUMN_ID = 16;
	}
}
namespace SelsaRen.Common.SqlServer2014
{
	/// <summary>
	/// Six columns. XML_COLLECTION_ID is 1 here and 2 in the component, attribute and element
	/// classes, where XML_COMPONENT_ID holds 1.
	/// </summary>
	public static class SysXmlSchemaCollectionsTraits
	{
		public const string FULL_NAME = "[sys].[xml_schema_collections]";
		public const Int32 ID = -463;
		public const string SCHEMA = "sys";
		public const string NAME = "xml_schema_collections";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const Int32 XML_COLLECTION_ID_COLUMN_ID = 1;
		public const Int32 SCHEMA_ID_COLUMN_ID = 2;
		public const Int32 PRINCIPAL_ID_COLUMN_ID = 3;
		public const Int32 NAME_COLUMN_ID = 4;
		public const Int32 CREATE_DATE_COLUMN_ID = 5;
		public const Int32 MODIFY_DATE_COLUMN_ID = 6;
	}
}
namespace SelsaRen.Common.SqlServer2014
{
	/// <summary>
	/// Seven columns. XML_COMPONENT_ID is 1, as in the component classes, but IS_DEFAULT_FIXED is 4
	/// here against 14 in the attribute and element classes, and DEFAULT_VALUE is 7 here against 16
	/// and 23 there.
	/// </summary>
	public static class SysXmlSchemaComponentPlacementsTraits
	{
		public const string FULL_NAME = "[sys].[xml_schema_component_placements]";
		public const Int32 ID = -459;
		public const string SCHEMA = "sys";
		public const string NAME = "xml_schema_component_placements";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const Int32 XML_COMPONENT_ID_COLUMN_ID = 1;
		public const Int32 PLACEMENT_ID_COLUMN_ID = 2;
		public const Int32 PLACED_XML_COMPONENT_ID_COLUMN_ID = 3;
		public const Int32 IS_DEFAULT_FIXED_COLUMN_ID = 4;
		public const Int32 MIN_OCCURENCES_COLUMN_ID = 5;
		public const Int32 MAX_OCCURENCES_COLUMN_ID = 6;
		public const Int32 DEFAULT_VALUE_COLUMN_ID = 7;
	}
}
namespace SelsaRen.Common.SqlServer2014
{
	/// <summary>
	/// Thirteen columns, from XML_COMPONENT_ID to SCOPING_XML_COMPONENT_ID. The attribute and
	/// element classes repeat all thirteen at the same numbers before adding their own.
	/// </summary>
	public static class SysXmlSchemaComponentsTraits
	{
		public const string FULL_NAME = "[sys].[xml_schema_components]";
		public const Int32 ID = -451;
		public const string SCHEMA = "sys";
		public const string NAME = "xml_schema_components";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const Int32 XML_COMPONENT_ID_COLUMN_ID = 1;
		public const Int32 XML_COLLECTION_ID_COLUMN_ID = 2;
		public const Int32 XML_NAMESPACE_ID_COLUMN_ID = 3;
		public const Int32 IS_QUALIFIED_COLUMN_ID = 4;
		public const Int32 NAME_COLUMN_ID = 5;
		public const Int32 SYMBOL_SPACE_COLUMN_ID = 6;
		public const Int32 SYMBOL_SPACE_DESC_COLUMN_ID = 7;
		public const Int32 KIND_COLUMN_ID = 8;
		public const Int32 KIND_DESC_COLUMN_ID = 9;
		public const Int32 DERIVATION_COLUMN_ID = 10;
		public const Int32 DERIVATION_DESC_COLUMN_ID = 11;
		public const Int32 BASE_XML_COMPONENT_ID_COLUMN_ID = 12;
		public const Int32 SCOPING_XML_COMPONENT_ID_COLUMN_ID = 13;
	}
}
namespace SelsaRen.Common.SqlServer2014
{
	/// <summary>
	/// Twenty-three columns. The first thirteen are shared with SysXmlSchemaComponentsTraits, and
	/// the last ten, 14 to 23, belong to this class, with DEFAULT_VALUE closing the list at 23.
	/// </summary>
	public static class SysXmlSchemaElementsTraits
	{
		public const string FULL_NAME = "[sys].[xml_schema_elements]";
		public const Int32 ID = -454;
		public const string SCHEMA = "sys";
		public const string NAME = "xml_schema_elements";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const Int32 XML_COMPONENT_ID_COLUMN_ID = 1;
		public const Int32 XML_COLLECTION_ID_COLUMN_ID = 2;
		public const Int32 XML_NAMESPACE_ID_COLUMN_ID = 3;
		public const Int32 IS_QUALIFIED_COLUMN_ID = 4;
		public const Int32 NAME_COLUMN_ID = 5;
		public const Int32 SYMBOL_SPACE_COLUMN_ID = 6;
		public const Int32 SYMBOL_SPACE_DESC_COLUMN_ID = 7;
		public const Int32 KIND_COLUMN_ID = 8;
		public const Int32 KIND_DESC_COLUMN_ID = 9;
		public const Int32 DERIVATION_COLUMN_ID = 10;
		public const Int32 DERIVATION_DESC_COLUMN_ID = 11;
		public const Int32 BASE_XML_COMPONENT_ID_COLUMN_ID = 12;
		public const Int32 SCOPING_XML_COMPONENT_ID_COLUMN_ID = 13;
		public const Int32 IS_DEFAULT_FIXED_COLUMN_ID = 14;
		public const Int32 IS_ABSTRACT_COLUMN_ID = 15;
		public const Int32 IS_NILLABLE_COLUMN_ID = 16;
		public const Int32 MUST_BE_QUALIFIED_COLUMN_ID = 17;
		public const Int32 IS_EXTENSION_BLOCKED_COLUMN_ID = 18;
		public const Int32 IS_RESTRICTION_BLOCKED_COLUMN_ID = 19;
		public const Int32 IS_SUBSTITUTION_BLOCKED_COLUMN_ID = 20;
		public const Int32 IS_FINAL_EXTENSION_COLUMN_ID = 21;
		public const Int32 IS_FINAL_RESTRICTION_COLUMN_ID = 22;
		public const Int32 DEFAULT_VALUE_COLUMN_ID = 23;
	}
}

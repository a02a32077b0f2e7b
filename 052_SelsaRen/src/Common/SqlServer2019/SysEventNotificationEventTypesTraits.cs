/*
 * Constant metadata for the sys view event_notification_event_types, whose three columns are
 * numbered 1 to 3.
 */
namespace SelsaRen.Common.SqlServer2019
{
//-------------------------------------------------------------------------
public static class SysEventNotificationEventTypesTraits
{		
	/// <summary>
	/// Schema: sys
	/// Table: event_notification_event_types
	/// </summary>
   	public const string FULL_NAME = "[sys].[event_notification_event_types]";

	public const int ID = -570928251;
	public const string SCHEMA = "sys";
	public const string NAME = "event_notification_event_types";
	/// <summary>
	/// "V" is the object type code SQL Server uses for views, as opposed to the "IF" used by the
	/// fn_ classes in this namespace.
	/// </summary>
	public const string TYPE = "V";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;

	public const int TYPE_COLUMN_ID = 1;
	public const int TYPE_NAME_COLUMN_ID = 2;
	public const int PARENT_TYPE_COLUMN_ID = 3;
	}
}

/*
 * Constant metadata for the sys view event_notifications: its bracketed full name, ID, type code,
 * flags and eleven column numbers, with no runtime logic.
 */
namespace SelsaRen.Common.SqlServer2019
{
//-------------------------------------------------------------------------
public static class SysEventNotificationsTraits
{		
	/// <summary>
	/// Schema: sys
	/// Table: event_notifications
	/// </summary>
   	public const string FULL_NAME = "[sys].[event_notifications]";

	/// <summary>
	/// ID is a small negative constant. Like every const field, it is copied into callers at
	/// compile time.
	/// </summary>
	public const int ID = -413;
	public const string SCHEMA = "sys";
	public const string NAME = "event_notifications";
	public const string TYPE = "V";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;

	/// <summary>
	/// Columns run from 1 to 11 in declaration order and end with PRINCIPAL_ID at 11.
	/// </summary>
	public const int NAME_COLUMN_ID = 1;
	public const int OBJECT_ID_COLUMN_ID = 2;
	public const int PARENT_CLASS_COLUMN_ID = 3;
	public const int PARENT_CLASS_DESC_COLUMN_ID = 4;
	public const int PARENT_ID_COLUMN_ID = 5;
	public const int CREATE_DATE_COLUMN_ID = 6;
	public const int MODIFY_DATE_COLUMN_ID = 7;
	public const int SERVICE_NAME_COLUMN_ID = 8;
	public const int BROKER_INSTANCE_COLUMN_ID = 9;
	public const int CREATOR_SID_COLUMN_ID = 10;
	public const int PRINCIPAL_ID_COLUMN_ID = 11;
	}
}

/*
 * Constant metadata for the sys view events, which has six columns numbered 1 to 6 in declaration
 * order.
 */
namespace SelsaRen.Common.SqlServer2019
{
//-------------------------------------------------------------------------
public static class SysEventsTraits
{		
	/// <summary>
	/// Schema: sys
	/// Table: events
	/// </summary>
   	public const string FULL_NAME = "[sys].[events]";

	public const int ID = -414;
	public const string SCHEMA = "sys";
	public const string NAME = "events";
	public const string TYPE = "V";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;

	public const int OBJECT_ID_COLUMN_ID = 1;
	/// <summary>
	/// Each coded column is immediately followed by its _DESC text column: TYPE at 2 and 3,
	/// EVENT_GROUP_TYPE at 5 and 6.
	/// </summary>
	public const int TYPE_COLUMN_ID = 2;
	public const int TYPE_DESC_COLUMN_ID = 3;
	public const int IS_TRIGGER_EVENT_COLUMN_ID = 4;
	public const int EVENT_GROUP_TYPE_COLUMN_ID = 5;
	public const int EVENT_GROUP_TYPE_DESC_COLUMN_ID = 6;
	}
}

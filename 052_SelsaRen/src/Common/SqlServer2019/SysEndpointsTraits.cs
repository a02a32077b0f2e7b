/*
 * Constant metadata for the sys view endpoints, whose ten columns are numbered 1 to 10.
 */
namespace SelsaRen.Common.SqlServer2019
{
//-------------------------------------------------------------------------
public static class SysEndpointsTraits
{		
	/// <summary>
	/// Schema: sys
	/// Table: endpoints
	/// </summary>
   	public const string FULL_NAME = "[sys].[endpoints]";

	/// <summary>
	/// ID is a const int, so its value is inlined into any assembly that reads it, and a change
	/// needs those assemblies rebuilt.
	/// </summary>
	public const int ID = -226;
	public const string SCHEMA = "sys";
	public const string NAME = "endpoints";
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
	/// <summary>
	/// Code and description columns come in pairs: PROTOCOL at 4 and 5, TYPE at 6 and 7, STATE at 8
	/// and 9.
	/// </summary>
	public const int TYPE_COLUMN_ID = 6;
	public const int TYPE_DESC_COLUMN_ID = 7;
	public const int STATE_COLUMN_ID = 8;
	public const int STATE_DESC_COLUMN_ID = 9;
	public const int IS_ADMIN_ENDPOINT_COLUMN_ID = 10;
	}
}

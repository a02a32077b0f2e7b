/*
 * Constant metadata for the sys function fn_check_object_signatures, whose four result columns are
 * numbered 1 to 4.
 */
namespace SelsaRen.Common.SqlServer2019
{
//-------------------------------------------------------------------------
public static class SysFnCheckObjectSignaturesTraits
{		
	/// <summary>
	/// Schema: sys
	/// Table Valued Function: fn_check_object_signatures
	/// </summary>
   	public const string FULL_NAME = "[sys].[fn_check_object_signatures]";

	public const int ID = -234465429;
	public const string SCHEMA = "sys";
	public const string NAME = "fn_check_object_signatures";
	public const string TYPE = "IF";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;

	/// <summary>
	/// TYPE_COLUMN_ID at 1 is a result column number. It is separate from the TYPE constant "IF",
	/// which gives the object's own type code.
	/// </summary>
	public const int TYPE_COLUMN_ID = 1;
	public const int ENTITY_ID_COLUMN_ID = 2;
	public const int IS_SIGNED_COLUMN_ID = 3;
	public const int IS_SIGNATURE_VALID_COLUMN_ID = 4;
	}
}

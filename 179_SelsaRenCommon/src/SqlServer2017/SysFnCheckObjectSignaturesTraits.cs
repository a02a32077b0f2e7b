/*
 * Describes sys.fn_check_object_signatures with the same set of constants as its siblings: type
 * code IF, a negative ID, four table flags all false, and four column positions from 1 to 4.
 */
namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Represents sys.fn_check_object_signatures traits
	/// </summary>
	public static class SysFnCheckObjectSignaturesTraits
	{
		public const string FULL_NAME = "[sys].[fn_check_object_signatures]";
		public const int ID = -234465429;
		public const string SCHEMA = "sys";
		public const string NAME = "fn_check_object_signatures";
		public const string TYPE = "IF";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int TYPE_COLUMN_ID = 1;
		public const int ENTITY_ID_COLUMN_ID = 2;
		public const int IS_SIGNED_COLUMN_ID = 3;
		public const int IS_SIGNATURE_VALID_COLUMN_ID = 4;
	}
}

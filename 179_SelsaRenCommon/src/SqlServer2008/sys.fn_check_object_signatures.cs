
/*
 * Holds constants for sys.fn_check_object_signatures: its bracketed name, ID, schema, type code
 * "IF", four false flags and four column IDs running from TYPE at 1 to IS_SIGNATURE_VALID at 4.
 */
namespace SelsaRen.Common.SqlServer2008
{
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


		/// <summary>
		/// Because the IDs are 1-based, a zero-based ordinal is one less: IS_SIGNED at 3 becomes 2.
		/// </summary>
		public const int TYPE_COLUMN_ID = 1;

		public const int ENTITY_ID_COLUMN_ID = 2;

		public const int IS_SIGNED_COLUMN_ID = 3;

		public const int IS_SIGNATURE_VALID_COLUMN_ID = 4;

	}
}

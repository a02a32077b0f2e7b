/*
 * Holds catalog constants for the view [sys].[endpoints]: quoted name, object id, schema, name,
 * view type code, four false kind flags, and the 1-based positions of its 10 columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysEndpointsTraits
	{
		public const string FULL_NAME = "[sys].[endpoints]";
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
		/// The view's own type column at 6 is separate from the TYPE constant, which is this
		/// object's type code "V".
		/// </summary>
		public const int TYPE_COLUMN_ID = 6;
		public const int TYPE_DESC_COLUMN_ID = 7;
		/// <summary>
		/// Codes and their text forms sit next to each other: protocol at 4 and 5, type at 6 and 7,
		/// state at 8 and 9.
		/// </summary>
		public const int STATE_COLUMN_ID = 8;
		public const int STATE_DESC_COLUMN_ID = 9;
		public const int IS_ADMIN_ENDPOINT_COLUMN_ID = 10;
	}
}

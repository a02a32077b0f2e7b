/*
 * Holds compile-time constants for the sys.messages view: names, an object id, the type code "V",
 * four false flags and ids for five columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.messages
	/// This metadata describes the sys.messages TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysMessagesTraits
	{
		public const string FULL_NAME = "[sys].[messages]";
		/// <summary>
		/// ID is a const, so callers hold a compiled-in copy until they are rebuilt.
		/// </summary>
		public const int ID = -225;

		public const string SCHEMA = "sys";
		public const string NAME = "messages";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Ids 1 to 5 are contiguous, so TEXT_COLUMN_ID 5 is zero-based ordinal 4.
		/// </summary>
		public const int MESSAGE_ID_COLUMN_ID = 1;
		public const int LANGUAGE_ID_COLUMN_ID = 2;
		public const int SEVERITY_COLUMN_ID = 3;
		public const int IS_EVENT_LOGGED_COLUMN_ID = 4;
		public const int TEXT_COLUMN_ID = 5;
	}
}

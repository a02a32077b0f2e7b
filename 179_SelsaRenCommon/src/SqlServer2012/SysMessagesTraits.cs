/*
 * Keeps constants for the [sys].[messages] view: its identity values, type code "V", four flags
 * that are all false, and five column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012 {

	/// <summary>
	/// Constants that represent the object info for [sys].[messages] view. 
	/// </summary>
	public static class SysMessagesTraits {

		public const string FULL_NAME = "[sys].[messages]";
		public const int ID = -225;

		public const string SCHEMA = "sys";
		public const string NAME = "messages";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// The ordinals are contiguous from 1 to 5. TEXT is the last column at 5, and
		/// IS_EVENT_LOGGED sits just before it at 4.
		/// </summary>
		public const int MESSAGE_ID_COLUMN_ID = 1;
		public const int LANGUAGE_ID_COLUMN_ID = 2;
		public const int SEVERITY_COLUMN_ID = 3;
		public const int IS_EVENT_LOGGED_COLUMN_ID = 4;
		public const int TEXT_COLUMN_ID = 5;
	}
}

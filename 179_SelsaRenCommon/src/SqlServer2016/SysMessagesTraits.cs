/*
 * Constants for the [sys].[messages] view and its five column ordinals.
 */
namespace SelsaRen.Common.SqlServer2016 {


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
		/// message_id and language_id are ordinals 1 and 2, and text comes last at 5, after
		/// severity and the event-logged flag.
		/// </summary>
		public const int MESSAGE_ID_COLUMN_ID = 1;
		public const int LANGUAGE_ID_COLUMN_ID = 2;
		public const int SEVERITY_COLUMN_ID = 3;
		public const int IS_EVENT_LOGGED_COLUMN_ID = 4;
		public const int TEXT_COLUMN_ID = 5;

    }
}

/*
 * Constants for the sys.server_event_session_targets view: bracketed name, ID, view type code,
 * flags and five 1-based column ordinals.
 */
namespace SelsaRen.Common.SqlServer2008 {
	public static class SysServerEventSessionTargetsTraits {
		public const string FULL_NAME = "[sys].[server_event_session_targets]";
		public const int ID = -250;
		public const string SCHEMA = "sys";
		public const string NAME = "server_event_session_targets";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int EVENT_SESSION_ID_COLUMN_ID = 1;
		/// <summary>
		/// Column 2 is TARGET_ID here, while the actions and events classes put EVENT_ID at the
		/// same ordinal.
		/// </summary>
		public const int TARGET_ID_COLUMN_ID = 2;
		public const int NAME_COLUMN_ID = 3;
		public const int PACKAGE_COLUMN_ID = 4;
		public const int MODULE_COLUMN_ID = 5;
	}
}

/*
 * Constants that name the view [sys].[dm_audit_actions] and number its nine columns from 1, with
 * action_id first and action_in_log last.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysDmAuditActionsTraits
	{
		public const string FULL_NAME = "[sys].[dm_audit_actions]";
		public const int ID = -686562332;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_audit_actions";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int ACTION_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		/// <summary>
		/// CLASS_DESC at 3 and PARENT_CLASS_DESC at 5 have COVERING_ACTION_NAME at 4 between them,
		/// so a position can't be worked out from name pairs.
		/// </summary>
		public const int CLASS_DESC_COLUMN_ID = 3;
		public const int COVERING_ACTION_NAME_COLUMN_ID = 4;
		public const int PARENT_CLASS_DESC_COLUMN_ID = 5;
		public const int COVERING_PARENT_ACTION_NAME_COLUMN_ID = 6;
		public const int CONFIGURATION_LEVEL_COLUMN_ID = 7;
		public const int CONTAINING_GROUP_NAME_COLUMN_ID = 8;
		public const int ACTION_IN_LOG_COLUMN_ID = 9;
	}
}

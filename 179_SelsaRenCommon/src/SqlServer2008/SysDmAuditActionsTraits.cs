namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// Represents traits for dm_audit_actions table
	/// </summary>
	public static class SysDmAuditActionsTraits
	{
		/// <summary>
		/// Table full name
		/// </summary>
		public const string FULL_NAME = @"[sys].[dm_audit_actions]";

		/// <summary>
		/// Table object id
		/// </summary>
		public const int ID = -686562332;

		/// <summary>
		/// Table schema
		/// </summary>
		public const string SCHEMA = @"sys";

		/// <summary>
		/// Table name
		/// </summary>
		public const string NAME = @"dm_audit_actions";

		/// <summary>
		/// Table type
		/// </summary>
		public const string TYPE = @"V";

		/// <summary>
		/// Is Table System
		/// </summary>
		public const bool IS_SYSTEM_TABLE = false;

		/// <summary>
		/// Is Table 
		/// </summary>
		public const bool IS_TABLE = false;

		/// <summary>
		/// Is Table Fake
		/// </summary>
		public const bool IS_FAKE_TABLE = false;

		/// <summary>
		/// Is it Table Function
		/// </summary>
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// ACTION_ID column id
		/// </summary>
		public const int ACTION_ID_COLUMN_ID = 1;

		/// <summary>
		/// NAME column id
		/// </summary>
		public const int NAME_COLUMN_ID = 2;

		/// <summary>
		/// CLASS_DESC column id
		/// </summary>
		public const int CLASS_DESC_COLUMN_ID = 3;

		/// <summary>
		/// COVERING_ACTION_NAME column id
		/// </summary>
		public const int COVERING_ACTION_NAME_COLUMN_ID = 4;

		/// <summary>
		/// PARENT_CLASS_DESC column id
		/// </summary>
		public const int PARENT_CLASS_DESC_COLUMN_ID = 5;

		/// <summary>
		/// COVERING_PARENT_ACTION_NAME column id
		/// </summary>
		public const int COVERING_PARENT_ACTION_NAME_COLUMN_ID = 6;

		/// <summary>
		/// CONFIGURATION_LEVEL column id
		/// </summary>
		public const int CONFIGURATION_LEVEL_COLUMN_ID = 7;

		/// <summary>
		/// CONTAINING_GROUP_NAME column id
		/// </summary>
		public const int CONTAINING_GROUP_NAME_COLUMN_ID = 8;

		/// <summary>
		/// ACTION_IN_LOG column id
		/// </summary>
		public const int ACTION_IN_LOG_COLUMN_ID = 9;
	}
}

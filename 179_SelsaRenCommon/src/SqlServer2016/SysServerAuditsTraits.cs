/*
 * Describes the sys.server_audits view with constants: bracketed full name, schema sys, view name,
 * a negative ID, type V and thirteen column positions.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{

	public static class SysServerAuditsTraits
	{
		public const string FULL_NAME = "[sys].[server_audits]";
		public const int ID = -259;
		public const string SCHEMA = "sys";
		public const string NAME = "server_audits";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		// Columns
		public const int AUDIT_ID_COLUMN_ID = 1;
		/// <summary>
		/// Positions 1 to 13 match, name for name, the first thirteen in the server file audits
		/// traits, which add file settings at 14 to 19.
		/// </summary>
		public const int NAME_COLUMN_ID = 2;
		public const int AUDIT_GUID_COLUMN_ID = 3;
		public const int CREATE_DATE_COLUMN_ID = 4;
		public const int MODIFY_DATE_COLUMN_ID = 5;
		public const int PRINCIPAL_ID_COLUMN_ID = 6;
		public const int TYPE_COLUMN_ID = 7;
		public const int TYPE_DESC_COLUMN_ID = 8;
		public const int ON_FAILURE_COLUMN_ID = 9;
		public const int ON_FAILURE_DESC_COLUMN_ID = 10;
		public const int IS_STATE_ENABLED_COLUMN_ID = 11;
		public const int QUEUE_DELAY_COLUMN_ID = 12;
		public const int PREDICATE_COLUMN_ID = 13;
	}

}

/*
 * Holds metadata for the sys.server_audit_specification_details view: name parts, a negative ID,
 * type V and ten column positions. The list starts with the server specification ID, which is also
 * column 1 of the audit specifications traits.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{

	public static class SysServerAuditSpecificationDetailsTraits
	{
		public const string FULL_NAME = "[sys].[server_audit_specification_details]";
		public const int ID = -262;
		public const string SCHEMA = "sys";
		public const string NAME = "server_audit_specification_details";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		// Columns
		public const int SERVER_SPECIFICATION_ID_COLUMN_ID = 1;
		public const int AUDIT_ACTION_ID_COLUMN_ID = 2;
		public const int AUDIT_ACTION_NAME_COLUMN_ID = 3;
		/// <summary>
		/// Class and its description are at 4 and 5, followed by the major and minor IDs at 6 and
		/// 7.
		/// </summary>
		public const int CLASS_COLUMN_ID = 4;
		public const int CLASS_DESC_COLUMN_ID = 5;
		public const int MAJOR_ID_COLUMN_ID = 6;
		public const int MINOR_ID_COLUMN_ID = 7;
		public const int AUDITED_PRINCIPAL_ID_COLUMN_ID = 8;
		public const int AUDITED_RESULT_COLUMN_ID = 9;
		public const int IS_GROUP_COLUMN_ID = 10;
	}

}

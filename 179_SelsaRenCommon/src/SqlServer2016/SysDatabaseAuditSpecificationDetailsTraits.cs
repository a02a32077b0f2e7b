/*
 * Identifies the sys.database_audit_specification_details view and gives the ordinals of its ten
 * columns as const members, together with the view type code and four kind flags.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
	public static partial class SysDatabaseAuditSpecificationDetailsTraits
	{
		public const string FULL_NAME = "[sys].[database_audit_specification_details]";
		public const int ID = -502;
		public const string SCHEMA = "sys";
		public const string NAME = "database_audit_specification_details";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// DATABASE_SPECIFICATION_ID is ordinal 1, and AUDIT_ACTION_ID and AUDIT_ACTION_NAME follow
		/// at 2 and 3.
		/// </summary>
		public const int DATABASE_SPECIFICATION_ID_COLUMN_ID = 1;
		public const int AUDIT_ACTION_ID_COLUMN_ID = 2;
		public const int AUDIT_ACTION_NAME_COLUMN_ID = 3;
		public const int CLASS_COLUMN_ID = 4;
		public const int CLASS_DESC_COLUMN_ID = 5;
		/// <summary>
		/// MAJOR_ID and MINOR_ID are 6 and 7 here, while MAJOR_ID is 3 in SysCryptPropertiesTraits.
		/// </summary>
		public const int MAJOR_ID_COLUMN_ID = 6;
		public const int MINOR_ID_COLUMN_ID = 7;
		public const int AUDITED_PRINCIPAL_ID_COLUMN_ID = 8;
		public const int AUDITED_RESULT_COLUMN_ID = 9;
		/// <summary>
		/// IS_GROUP, at 10, closes the list.
		/// </summary>
		public const int IS_GROUP_COLUMN_ID = 10;
	} // class SysDatabaseAuditSpecificationDetailsTraits
} // namespace SelsaRen.Common.SqlServer2016

#pragma warning restore 1591

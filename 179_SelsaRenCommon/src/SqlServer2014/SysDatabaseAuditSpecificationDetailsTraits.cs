/*
 * Gives the sys.database_audit_specification_details catalog view its identity constants and ten
 * column ordinals, numbered 1 to 10 in view order.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysDatabaseAuditSpecificationDetailsTraits
	{
		public const string FULL_NAME                = "[sys].[database_audit_specification_details]";
		public const int    ID                       = -502;
		public const string SCHEMA                   = "sys";
		public const string NAME                     = "database_audit_specification_details";
		public const string TYPE                     = "V";
		public const bool   IS_SYSTEM_TABLE          = false;
		public const bool   IS_TABLE                 = false;
		public const bool   IS_FAKE_TABLE            = false;
		public const bool   IS_TABLE_FUNCTION        = false;

		/// <summary>
		/// DATABASE_SPECIFICATION_ID is at 1 here and also at 1 in
		/// SysDatabaseAuditSpecificationsTraits, where the same column name appears. The other
		/// ordinals in the two classes do not line up, so each must come from its own class; for
		/// example, position 2 here is AUDIT_ACTION_ID, but there it is NAME.
		/// </summary>
		public const int DATABASE_SPECIFICATION_ID_COLUMN_ID                     = 1;
		public const int AUDIT_ACTION_ID_COLUMN_ID                               = 2;
		public const int AUDIT_ACTION_NAME_COLUMN_ID                             = 3;
		public const int CLASS_COLUMN_ID                                         = 4;
		public const int CLASS_DESC_COLUMN_ID                                    = 5;
		public const int MAJOR_ID_COLUMN_ID                                      = 6;
		public const int MINOR_ID_COLUMN_ID                                      = 7;
		public const int AUDITED_PRINCIPAL_ID_COLUMN_ID                          = 8;
		public const int AUDITED_RESULT_COLUMN_ID                                = 9;
		public const int IS_GROUP_COLUMN_ID                                      = 10;
	}
}

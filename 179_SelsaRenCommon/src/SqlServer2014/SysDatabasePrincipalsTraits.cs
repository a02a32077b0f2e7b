/*
 * Provides the identity constants of the sys.database_principals catalog view and its 14 column
 * ordinals, numbered 1 to 14 in view order.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysDatabasePrincipalsTraits
	{
		public const string FULL_NAME                = "[sys].[database_principals]";
		public const int    ID                       = -426;
		public const string SCHEMA                   = "sys";
		public const string NAME                     = "database_principals";
		public const string TYPE                     = "V";
		public const bool   IS_SYSTEM_TABLE          = false;
		public const bool   IS_TABLE                 = false;
		public const bool   IS_FAKE_TABLE            = false;
		public const bool   IS_TABLE_FUNCTION        = false;

		/// <summary>
		/// NAME is the first column and PRINCIPAL_ID the second. Columns with PRINCIPAL_ID in their
		/// names also appear in other classes here, such as GRANTEE_PRINCIPAL_ID and
		/// MEMBER_PRINCIPAL_ID, but their ordinals index those other views, not this one.
		/// </summary>
		public const int NAME_COLUMN_ID                                    = 1;
		public const int PRINCIPAL_ID_COLUMN_ID                            = 2;
		public const int TYPE_COLUMN_ID                                    = 3;
		public const int TYPE_DESC_COLUMN_ID                               = 4;
		public const int DEFAULT_SCHEMA_NAME_COLUMN_ID                     = 5;
		public const int CREATE_DATE_COLUMN_ID                             = 6;
		public const int MODIFY_DATE_COLUMN_ID                             = 7;
		public const int OWNING_PRINCIPAL_ID_COLUMN_ID                     = 8;
		public const int SID_COLUMN_ID                                     = 9;
		public const int IS_FIXED_ROLE_COLUMN_ID                           = 10;
		/// <summary>
		/// AUTHENTICATION_TYPE at 11 is paired with its _DESC at 12, just as TYPE at 3 is paired
		/// with TYPE_DESC at 4.
		/// </summary>
		public const int AUTHENTICATION_TYPE_COLUMN_ID                     = 11;
		public const int AUTHENTICATION_TYPE_DESC_COLUMN_ID               = 12;
		public const int DEFAULT_LANGUAGE_NAME_COLUMN_ID                   = 13;
		public const int DEFAULT_LANGUAGE_LCID_COLUMN_ID                   = 14;
	}
}

/*
 * Records how to address the sys.credentials catalog view, by full bracketed name or by schema
 * plus name, and gives the consecutive 1-based ordinals of its seven columns. As in every class
 * here, the values are C# constants, so callers hold copies inlined at compile time and must be
 * rebuilt after a change.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysCredentialsTraits
	{
		public const string FULL_NAME                = "[sys].[credentials]";
		public const int    ID                       = -240;
		public const string SCHEMA                   = "sys";
		public const string NAME                     = "credentials";
		public const string TYPE                     = "V";
		public const bool   IS_SYSTEM_TABLE          = false;
		public const bool   IS_TABLE                 = false;
		public const bool   IS_FAKE_TABLE            = false;
		public const bool   IS_TABLE_FUNCTION        = false;

		public const int CREDENTIAL_ID_COLUMN_ID                 = 1;
		public const int NAME_COLUMN_ID                          = 2;
		public const int CREDENTIAL_IDENTITY_COLUMN_ID           = 3;
		public const int CREATE_DATE_COLUMN_ID                   = 4;
		public const int MODIFY_DATE_COLUMN_ID                   = 5;
		public const int TARGET_TYPE_COLUMN_ID                   = 6;
		public const int TARGET_ID_COLUMN_ID                     = 7;
	}
}

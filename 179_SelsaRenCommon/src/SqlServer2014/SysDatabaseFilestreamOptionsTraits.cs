/*
 * Records the identity constants of the sys.database_filestream_options catalog view and the
 * 1-based ordinals of its four columns. NON_TRANSACTED_ACCESS_DESC at 3 directly follows its base
 * column, NON_TRANSACTED_ACCESS, at 2.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysDatabaseFilestreamOptionsTraits
	{
		public const string FULL_NAME                = "[sys].[database_filestream_options]";
		public const int    ID                       = -265;
		public const string SCHEMA                   = "sys";
		public const string NAME                     = "database_filestream_options";
		public const string TYPE                     = "V";
		public const bool   IS_SYSTEM_TABLE          = false;
		public const bool   IS_TABLE                 = false;
		public const bool   IS_FAKE_TABLE            = false;
		public const bool   IS_TABLE_FUNCTION        = false;

		public const int DATABASE_ID_COLUMN_ID                   = 1;
		public const int NON_TRANSACTED_ACCESS_COLUMN_ID        = 2;
		public const int NON_TRANSACTED_ACCESS_DESC_COLUMN_ID   = 3;
		public const int DIRECTORY_NAME_COLUMN_ID                = 4;
	}
}

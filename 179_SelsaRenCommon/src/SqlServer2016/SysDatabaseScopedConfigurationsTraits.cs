/*
 * Constants that name the catalog view [sys].[database_scoped_configurations] and number its four
 * columns from 1.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysDatabaseScopedConfigurationsTraits
	{
		public const string FULL_NAME = "[sys].[database_scoped_configurations]";
		public const int ID = -582;
		public const string SCHEMA = "sys";
		public const string NAME = "database_scoped_configurations";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int CONFIGURATION_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		/// <summary>
		/// VALUE at 3 and VALUE_FOR_SECONDARY at 4 are separate columns, so reading both takes two
		/// positions.
		/// </summary>
		public const int VALUE_COLUMN_ID = 3;
		public const int VALUE_FOR_SECONDARY_COLUMN_ID = 4;
	}
}

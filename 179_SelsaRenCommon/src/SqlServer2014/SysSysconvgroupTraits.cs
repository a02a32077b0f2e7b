/*
 * Constants naming the system table [sys].[sysconvgroup], object ID 71, and numbering its four
 * columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysSysconvgroupTraits
	{
		public const string FULL_NAME = "[sys].[sysconvgroup]";
		public const int ID = 71;
		public const string SCHEMA = "sys";
		public const string NAME = "sysconvgroup";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		public const int ID_COLUMN_ID = 1;
		/// <summary>
		/// SERVICE_ID is the column-name part, and the _COLUMN_ID suffix is added as for every
		/// other constant here.
		/// </summary>
		public const int SERVICE_ID_COLUMN_ID = 2;
		public const int STATUS_COLUMN_ID = 3;
		public const int REFCOUNT_COLUMN_ID = 4;
	}
}

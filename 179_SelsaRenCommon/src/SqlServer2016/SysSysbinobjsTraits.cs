/*
 * Describes the system table [sys].[sysbinobjs] with const identity values, type code S with all
 * four flags true, and the positions of its nine columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysSysbinobjsTraits
	{
		public const string FULL_NAME = @"[sys].[sysbinobjs]";
		public const int ID = 58;
		public const string SCHEMA = @"sys";
		public const string NAME = @"sysbinobjs";
		public const string TYPE = @"S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		public const int CLASS_COLUMN_ID = 1;
		public const int ID_COLUMN_ID = 2;
		public const int NSID_COLUMN_ID = 3;
		public const int NAME_COLUMN_ID = 4;
		public const int STATUS_COLUMN_ID = 5;
		/// <summary>
		/// Locates the table's type column at position 6. The TYPE constant S above is the table's
		/// own type code.
		/// </summary>
		public const int TYPE_COLUMN_ID = 6;
		public const int INTPROP_COLUMN_ID = 7;
		public const int CREATED_COLUMN_ID = 8;
		public const int MODIFIED_COLUMN_ID = 9;
	}
}

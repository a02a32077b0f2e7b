/*
 * Describes the system table [sys].[sysbinsubobjs] with const identity values, type code S with
 * all four flags true, and the positions of its six columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysSysbinsubobjsTraits
	{
		public const string FULL_NAME = @"[sys].[sysbinsubobjs]";
		public const int ID = 97;
		public const string SCHEMA = @"sys";
		public const string NAME = @"sysbinsubobjs";
		public const string TYPE = @"S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		public const int CLASS_COLUMN_ID = 1;
		/// <summary>
		/// The major id is at 2 under the name IDMAJOR, the same position that sysbinobjs gives its
		/// ID column.
		/// </summary>
		public const int IDMAJOR_COLUMN_ID = 2;
		public const int SUBID_COLUMN_ID = 3;
		public const int NAME_COLUMN_ID = 4;
		public const int STATUS_COLUMN_ID = 5;
		public const int INTPROP_COLUMN_ID = 6;
	}
}

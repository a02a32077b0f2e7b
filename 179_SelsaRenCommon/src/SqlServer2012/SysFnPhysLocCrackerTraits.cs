/*
 * Names [sys].[fn_PhysLocCracker], TYPE 'TF', and numbers its three result columns (file, page and
 * slot ids) 1 to 3 as public constants, with no state or methods.
 */
namespace SelsaRen.Common.SqlServer2012
{
	public static class SysFnPhysLocCrackerTraits 
	{
		public const string FULL_NAME = "[sys].[fn_PhysLocCracker]";
		public const int ID = -795233039;
		public const string SCHEMA = "sys";
		public const string NAME = "fn_PhysLocCracker";
		public const string TYPE = "TF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int FILE_ID_COLUMN_ID = 1;
		public const int PAGE_ID_COLUMN_ID = 2;
		public const int SLOT_ID_COLUMN_ID = 3;
	}
}

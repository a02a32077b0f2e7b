/*
 * Identifies the sys.securable_classes view and numbers its two columns. The description is at
 * position 1, ahead of the class code at 2, which is the reverse of the order in the server
 * permissions traits.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{

	public static class SysSecurableClassesTraits
	{
		public const string FULL_NAME = "[sys].[securable_classes]";
		public const int ID = -595552097;
		public const string SCHEMA = "sys";
		public const string NAME = "securable_classes";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		// Columns
		public const int CLASS_DESC_COLUMN_ID = 1;
		public const int CLASS_COLUMN_ID = 2;
	}

}

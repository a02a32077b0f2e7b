/*
 * Constants for the view [sys].[syscursorrefs], object ID -199, and its three column ordinals.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysSyscursorrefsTraits
	{
		public const string FULL_NAME = "[sys].[syscursorrefs]";
		public const int ID = -199;
		public const string SCHEMA = "sys";
		public const string NAME = "syscursorrefs";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// REFERENCE_NAME, CURSOR_SCOPE and the handle column take ordinals 1 to 3 in declaration
		/// order.
		/// </summary>
		public const int REFERENCE_NAME_COLUMN_ID = 1;
		public const int CURSOR_SCOPE_COLUMN_ID = 2;
		public const int CURSOR_HANDL_COLUMN_ID = 3;
	}
}

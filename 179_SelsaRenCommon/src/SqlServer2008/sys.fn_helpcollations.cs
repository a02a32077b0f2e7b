
/*
 * Gives the bracketed name, ID, schema, type code "IF", four false flags and two column IDs of
 * sys.fn_helpcollations.
 */
namespace SelsaRen.Common.SqlServer2008
{
	public static class SysFnHelpcollationsTraits
	{
		public const string FULL_NAME = "[sys].[fn_helpcollations]";
		public const int ID = -852794453;
		public const string SCHEMA = "sys";
		public const string NAME = "fn_helpcollations";
		public const string TYPE = "IF";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;


		/// <summary>
		/// NAME is column 1 and DESCRIPTION column 2, which are zero-based ordinals 0 and 1.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;

		public const int DESCRIPTION_COLUMN_ID = 2;

	}
}

/*
 * Constants naming [sys].[syssoftobjrefs] and its nine columns, with type code "S", ID 98 and
 * every flag set to true.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSyssoftobjrefsTraits
	{
		public const string FULL_NAME = "[sys].[syssoftobjrefs]";
		public const int ID = 98;
		public const string SCHEMA = "sys";
		public const string NAME = "syssoftobjrefs";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		/// <summary>
		/// Column ordinals are 1-based; the INDEP fields sit at 3 through 7, between DEPID at 2 and
		/// NUMBER at 8.
		/// </summary>
		public const int DEPCLASS_COLUMN_ID = 1;
		public const int DEPID_COLUMN_ID = 2;
		public const int INDEPCLASS_COLUMN_ID = 3;
		public const int INDEPNAME_COLUMN_ID = 4;
		public const int INDEPSCHEMA_COLUMN_ID = 5;
		public const int INDEPDB_COLUMN_ID = 6;
		public const int INDEPSERVER_COLUMN_ID = 7;
		public const int NUMBER_COLUMN_ID = 8;
		public const int STATUS_COLUMN_ID = 9;
	}
}

/*
 * Names the sys.schemas view, gives its negative ID and the V type code, and numbers its three
 * columns: name 1, schema ID 2, principal ID 3.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{

	public static class SysSchemasTraits
	{
		public const string FULL_NAME = "[sys].[schemas]";
		public const int ID = -425;
		public const string SCHEMA = "sys";
		public const string NAME = "schemas";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		// Columns
		public const int NAME_COLUMN_ID = 1;
		public const int SCHEMA_ID_COLUMN_ID = 2;
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
	}

}

/*
 * Constants for [sys].[sysmultiobjrefs], object ID 75. Its six columns, IDs 1 to 6, are CLASS,
 * DEPID, DEPSUBID, INDEPID, INDEPSUBID and STATUS, alongside schema, name, type code and flags.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysmultiobjrefsTraits
	{
		public const int CLASS_COLUMN_ID = 1;

		public const int DEPID_COLUMN_ID = 2;

		public const int DEPSUBID_COLUMN_ID = 3;

		public const string FULL_NAME = "[sys].[sysmultiobjrefs]";

		public const int ID = 75;

		public const int INDEPID_COLUMN_ID = 4;

		public const int INDEPSUBID_COLUMN_ID = 5;

		public const bool IS_FAKE_TABLE = true;

		public const bool IS_SYSTEM_TABLE = true;

		public const bool IS_TABLE = true;

		public const bool IS_TABLE_FUNCTION = true;

		public const string NAME = "sysmultiobjrefs";

		public const string SCHEMA = "sys";

		public const int STATUS_COLUMN_ID = 6;

		public const string TYPE = "S";
	}
}

/*
 * Constants for [sys].[sysguidrefs], object ID 78: its five columns by ID (CLASS 1, ID 2, SUBID 3,
 * GUID 4 and STATUS 5), plus schema, name, type code and flags.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysguidrefsTraits
	{
		public const int CLASS_COLUMN_ID = 1;

		public const string FULL_NAME = "[sys].[sysguidrefs]";

		public const int GUID_COLUMN_ID = 4;

		public const int ID = 78;

		public const int ID_COLUMN_ID = 2;

		public const bool IS_FAKE_TABLE = true;

		public const bool IS_SYSTEM_TABLE = true;

		public const bool IS_TABLE = true;

		public const bool IS_TABLE_FUNCTION = true;

		public const string NAME = "sysguidrefs";

		public const string SCHEMA = "sys";

		public const int STATUS_COLUMN_ID = 5;

		public const int SUBID_COLUMN_ID = 3;

		public const string TYPE = "S";
	}
}

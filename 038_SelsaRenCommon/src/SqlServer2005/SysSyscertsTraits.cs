/*
 * Constants for the system table [sys].[syscerts], object ID 46, listing its nine columns by ID,
 * from ID (1) to STATUS (9). As public const values they are copied into callers at compile time,
 * so any change here needs those callers rebuilt.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSyscertsTraits
	{
		public const int CERT_COLUMN_ID = 8;

		public const int ENCRTYPE_COLUMN_ID = 7;

		public const string FULL_NAME = "[sys].[syscerts]";

		public const int ID = 46;

		public const int ID_COLUMN_ID = 1;

		public const bool IS_FAKE_TABLE = true;

		public const bool IS_SYSTEM_TABLE = true;

		public const bool IS_TABLE = true;

		public const bool IS_TABLE_FUNCTION = true;

		public const int ISSUER_COLUMN_ID = 3;

		public const string NAME = "syscerts";

		public const int NAME_COLUMN_ID = 2;

		public const int PKEY_COLUMN_ID = 6;

		public const string SCHEMA = "sys";

		public const int SNUM_COLUMN_ID = 4;

		public const int STATUS_COLUMN_ID = 9;

		public const int THUMBPRINT_COLUMN_ID = 5;

		public const string TYPE = "S";
	}
}

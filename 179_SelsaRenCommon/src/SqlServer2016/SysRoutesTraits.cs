/*
 * Holds the identity and column layout of the sys.routes view as constants. FULL_NAME is SCHEMA
 * and NAME, each wrapped in brackets and joined by a dot, so all three strings must be edited
 * together.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{

	public static class SysRoutesTraits
	{
		public const string FULL_NAME = "[sys].[routes]";
		public const int ID = -461;
		public const string SCHEMA = "sys";
		public const string NAME = "routes";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		// Columns
		public const int NAME_COLUMN_ID = 1;
		public const int ROUTE_ID_COLUMN_ID = 2;
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
		public const int REMOTE_SERVICE_NAME_COLUMN_ID = 4;
		public const int BROKER_INSTANCE_COLUMN_ID = 5;
		public const int LIFETIME_COLUMN_ID = 6;
		public const int ADDRESS_COLUMN_ID = 7;
		public const int MIRROR_ADDRESS_COLUMN_ID = 8;
	}

}

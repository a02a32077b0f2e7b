/*
 * Holds compile-time constants for the sys.routes view: name parts, type code, four false kind
 * flags and column ordinals 1 through 8.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysRoutesTraits
	{
		public const string FULL_NAME = "[sys].[routes]";
		/// <summary>
		/// Being const, this value is compiled into each caller, so changing it needs those callers
		/// rebuilt.
		/// </summary>
		public const int ID = -461;
		public const string SCHEMA = "sys";
		public const string NAME = "routes";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;	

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

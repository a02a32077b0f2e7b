/*
 * Holds compile-time constants for the sys.routes view: names, an object id, the type code "V",
 * four false flags and ids for eight columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.routes
	/// This metadata describes the sys.routes TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysRoutesTraits
	{
		/// <summary>
		/// Keep FULL_NAME matching the bracketed SCHEMA and NAME.
		/// </summary>
		public const string FULL_NAME = "[sys].[routes]";
		public const int ID = -461;

		public const string SCHEMA = "sys";
		public const string NAME = "routes";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Ids are 1-based and contiguous. MIRROR_ADDRESS_COLUMN_ID 8 is the last, which is
		/// zero-based ordinal 7, and BROKER_INSTANCE_COLUMN_ID 5 is ordinal 4.
		/// </summary>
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

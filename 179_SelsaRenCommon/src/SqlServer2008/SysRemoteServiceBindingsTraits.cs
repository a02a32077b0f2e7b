/*
 * Holds compile-time constants for the sys.remote_service_bindings view: names, an object id, the
 * type code "V", four false flags and ids for seven columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.remote_service_bindings
	/// This metadata describes the sys.remote_service_bindings TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysRemoteServiceBindingsTraits
	{
		/// <summary>
		/// FULL_NAME must equal the bracketed join of SCHEMA and NAME.
		/// </summary>
		public const string FULL_NAME = "[sys].[remote_service_bindings]";
		public const int ID = -460;

		public const string SCHEMA = "sys";
		public const string NAME = "remote_service_bindings";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Ids run 1 to 7 without gaps, so a zero-based ordinal is one lower.
		/// IS_ANONYMOUS_ON_COLUMN_ID 7 is ordinal 6, and REMOTE_SERVICE_NAME_COLUMN_ID 4 is ordinal
		/// 3.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;
		public const int REMOTE_SERVICE_BINDING_ID_COLUMN_ID = 2;
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
		public const int REMOTE_SERVICE_NAME_COLUMN_ID = 4;
		public const int SERVICE_CONTRACT_ID_COLUMN_ID = 5;
		public const int REMOTE_PRINCIPAL_ID_COLUMN_ID = 6;
		public const int IS_ANONYMOUS_ON_COLUMN_ID = 7;
	}
}

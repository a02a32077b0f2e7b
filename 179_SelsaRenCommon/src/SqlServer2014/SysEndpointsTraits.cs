/*
 * Names the sys.endpoints view as constants and numbers its ten columns from 1. Its ID and its
 * ENDPOINT_ID_COLUMN_ID (2) are separate values and should not be mixed up.
 */
namespace SelsaRen.Common.SqlServer2014{
	public static class SysEndpointsTraits  {
		public const string FULL_NAME = "[sys].[endpoints]";
		public const int ID = -226;
		public const string SCHEMA = "sys";
		public const string NAME = "endpoints";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int NAME_COLUMN_ID = 1;
		public const int ENDPOINT_ID_COLUMN_ID = 2;
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
		/// <summary>
		/// Protocol, type and state each take a code column followed by a description column (4–5,
		/// 6–7, 8–9); the admin-endpoint flag closes the list at 10.
		/// </summary>
		public const int PROTOCOL_COLUMN_ID = 4;
		public const int PROTOCOL_DESC_COLUMN_ID = 5;
		public const int TYPE_COLUMN_ID = 6;
		public const int TYPE_DESC_COLUMN_ID = 7;
		public const int STATE_COLUMN_ID = 8;
		public const int STATE_DESC_COLUMN_ID = 9;
		public const int IS_ADMIN_ENDPOINT_COLUMN_ID = 10;
	}
}

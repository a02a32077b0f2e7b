/*
 * Describes the sys.database_mirroring_endpoints view with constants only: its bracketed full
 * name, its schema and bare name, an ID, a type code, four kind flags and an ordinal for each of
 * its 18 columns, numbered 1 to 18 without gaps.
 */
namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Facade to SysDatabaseMirroringEndpoints object.
	/// </summary>
	public static class SysDatabaseMirroringEndpointsTraits
	{
		/// <summary>
		/// Equals "[" + SCHEMA + "].[" + NAME + "]", but nothing derives it, so an edit to SCHEMA
		/// or NAME must be repeated here by hand.
		/// </summary>
		public const string FULL_NAME = "[sys].[database_mirroring_endpoints]";
		public const int ID = -235;
		public const string SCHEMA = "sys";
		public const string NAME = "database_mirroring_endpoints";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Column trait constants
		/// <summary>
		/// Because these are const, their ordinals are copied into calling code when that code is
		/// compiled.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;
		public const int ENDPOINT_ID_COLUMN_ID = 2;
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
		public const int PROTOCOL_COLUMN_ID = 4;
		public const int PROTOCOL_DESC_COLUMN_ID = 5;
		public const int TYPE_COLUMN_ID = 6;
		public const int TYPE_DESC_COLUMN_ID = 7;
		public const int STATE_COLUMN_ID = 8;
		public const int STATE_DESC_COLUMN_ID = 9;
		public const int IS_ADMIN_ENDPOINT_COLUMN_ID = 10;
		public const int ROLE_COLUMN_ID = 11;
		public const int ROLE_DESC_COLUMN_ID = 12;
		public const int IS_ENCRYPTION_ENABLED_COLUMN_ID = 13;
		public const int CONNECTION_AUTH_COLUMN_ID = 14;
		public const int CONNECTION_AUTH_DESC_COLUMN_ID = 15;
		public const int CERTIFICATE_ID_COLUMN_ID = 16;
		public const int ENCRYPTION_ALGORITHM_COLUMN_ID = 17;
		public const int ENCRYPTION_ALGORITHM_DESC_COLUMN_ID = 18;
		#endregion Column trait constants
	}
}

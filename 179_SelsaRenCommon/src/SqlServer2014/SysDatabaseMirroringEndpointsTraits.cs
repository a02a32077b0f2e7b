/*
 * Gives the sys.database_mirroring_endpoints catalog view its naming constants and 18 column
 * ordinals, 1 through 18 in view order.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysDatabaseMirroringEndpointsTraits
	{
		public const string FULL_NAME                = "[sys].[database_mirroring_endpoints]";
		public const int    ID                       = -235;
		public const string SCHEMA                   = "sys";
		public const string NAME                     = "database_mirroring_endpoints";
		public const string TYPE                     = "V";
		public const bool   IS_SYSTEM_TABLE          = false;
		public const bool   IS_TABLE                 = false;
		public const bool   IS_FAKE_TABLE            = false;
		public const bool   IS_TABLE_FUNCTION        = false;

		/// <summary>
		/// NAME comes first and ENDPOINT_ID second, as in SysDataSpacesTraits, rather than the ID
		/// leading.
		/// </summary>
		public const int NAME_COLUMN_ID                          = 1;
		public const int ENDPOINT_ID_COLUMN_ID                   = 2;
		public const int PRINCIPAL_ID_COLUMN_ID                  = 3;
		/// <summary>
		/// Each coded column is followed at once by its _DESC partner: PROTOCOL 4/5, TYPE 6/7,
		/// STATE 8/9, ROLE 11/12, CONNECTION_AUTH 14/15 and ENCRYPTION_ALGORITHM 17/18. In this
		/// class, a partner's ordinal is always its base plus one.
		/// </summary>
		public const int PROTOCOL_COLUMN_ID                      = 4;
		public const int PROTOCOL_DESC_COLUMN_ID                = 5;
		public const int TYPE_COLUMN_ID                          = 6;
		public const int TYPE_DESC_COLUMN_ID                     = 7;
		public const int STATE_COLUMN_ID                         = 8;
		public const int STATE_DESC_COLUMN_ID                    = 9;
		/// <summary>
		/// IS_ADMIN_ENDPOINT at 10 and IS_ENCRYPTION_ENABLED at 13 fall between the pairs, which is
		/// why ROLE starts at 11 rather than 10.
		/// </summary>
		public const int IS_ADMIN_ENDPOINT_COLUMN_ID             = 10;
		public const int ROLE_COLUMN_ID                          = 11;
		public const int ROLE_DESC_COLUMN_ID                     = 12;
		public const int IS_ENCRYPTION_ENABLED_COLUMN_ID         = 13;
		public const int CONNECTION_AUTH_COLUMN_ID               = 14;
		public const int CONNECTION_AUTH_DESC_COLUMN_ID         = 15;
		public const int CERTIFICATE_ID_COLUMN_ID                = 16;
		public const int ENCRYPTION_ALGORITHM_COLUMN_ID          = 17;
		public const int ENCRYPTION_ALGORITHM_DESC_COLUMN_ID    = 18;
	}
}

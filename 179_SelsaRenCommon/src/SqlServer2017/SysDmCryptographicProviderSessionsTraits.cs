/*
 * Constants for the sys.dm_cryptographic_provider_sessions object, whose type code is IF, with ids
 * 1 to 4 for its columns.
 */
using SelsaRen.Common.SqlServer2017;

namespace SelsaRen.Common.SqlServer2017
{
	public static class SysDmCryptographicProviderSessionsTraits
	{
		public const string FULL_NAME = "[sys].[dm_cryptographic_provider_sessions]";
		public const int ID = -493793556;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_cryptographic_provider_sessions";
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// PROVIDER_ID is column 1 both here and in the provider properties traits, while SPID is 4
		/// here and 1 in the broker activated tasks traits.
		/// </summary>
		public const int PROVIDER_ID_COLUMN_ID = 1;
		public const int SESSION_HANDLE_COLUMN_ID = 2;
		public const int IDENTITY_COLUMN_ID = 3;
		public const int SPID_COLUMN_ID = 4;
	}
}

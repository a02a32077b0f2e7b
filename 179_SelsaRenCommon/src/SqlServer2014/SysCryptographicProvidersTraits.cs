/*
 * Holds the identity constants of the sys.cryptographic_providers catalog view and the ordinals of
 * its six columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysCryptographicProvidersTraits
	{
		public const string FULL_NAME                = "[sys].[cryptographic_providers]";
		public const int    ID                       = -256;
		public const string SCHEMA                   = "sys";
		public const string NAME                     = "cryptographic_providers";
		public const string TYPE                     = "V";
		public const bool   IS_SYSTEM_TABLE          = false;
		public const bool   IS_TABLE                 = false;
		public const bool   IS_FAKE_TABLE            = false;
		public const bool   IS_TABLE_FUNCTION        = false;

		/// <summary>
		/// PROVIDER_ID at 1 and GUID at 3 are separate identifier columns, with NAME at 2 between
		/// them; ordinals follow the view's column order, not any grouping by meaning.
		/// </summary>
		public const int PROVIDER_ID_COLUMN_ID                   = 1;
		public const int NAME_COLUMN_ID                          = 2;
		public const int GUID_COLUMN_ID                          = 3;
		public const int VERSION_COLUMN_ID                       = 4;
		public const int DLL_PATH_COLUMN_ID                      = 5;
		public const int IS_ENABLED_COLUMN_ID                    = 6;
	}
}

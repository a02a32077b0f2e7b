/*
 * Describes the sys.cryptographic_providers view and the ordinals of its six columns as
 * compile-time constants.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
	public static partial class SysCryptographicProvidersTraits
	{
		/// <summary>
		/// The full name "[sys].[cryptographic_providers]" is SCHEMA and NAME, each bracketed and
		/// joined by a dot.
		/// </summary>
		public const string FULL_NAME = "[sys].[cryptographic_providers]";
		public const int ID = -256;
		public const string SCHEMA = "sys";
		public const string NAME = "cryptographic_providers";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int PROVIDER_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int GUID_COLUMN_ID = 3;
		public const int VERSION_COLUMN_ID = 4;
		public const int DLL_PATH_COLUMN_ID = 5;
		/// <summary>
		/// IS_ENABLED, at 6, is the last column.
		/// </summary>
		public const int IS_ENABLED_COLUMN_ID = 6;
	} // class SysCryptographicProvidersTraits
} // namespace SelsaRen.Common.SqlServer2016

#pragma warning restore 1591

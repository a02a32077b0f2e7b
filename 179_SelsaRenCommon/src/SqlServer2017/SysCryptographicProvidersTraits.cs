/*
 * Fixed metadata for [sys].[cryptographic_providers]. It gives the quoted name, its schema and
 * bare name, identifier -256, type code V, the classification flags, and the ordinals of six
 * columns ending with IS_ENABLED at 6.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysCryptographicProvidersTraits
    {
        public const string FULL_NAME = "[sys].[cryptographic_providers]";
        public const int ID = -256;
        public const string SCHEMA = "sys";
        public const string NAME = "cryptographic_providers";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ordinals are 1-based and contiguous; a zero-based reader uses value minus one.
        /// </summary>
        public const int PROVIDER_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int GUID_COLUMN_ID = 3;
        public const int VERSION_COLUMN_ID = 4;
        public const int DLL_PATH_COLUMN_ID = 5;
        public const int IS_ENABLED_COLUMN_ID = 6;
    }
}

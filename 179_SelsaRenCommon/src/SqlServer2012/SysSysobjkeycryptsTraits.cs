/*
 * Public constants describe one "S"-typed catalog object: its bracketed name, ID 0x5E (decimal
 * 94), all four flags true, and six column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysobjkeycryptsTraits
    {
        public const string FULL_NAME = "[sys].[sysobjkeycrypts]";
        public const int ID = 0x5E;
        public const string SCHEMA = "sys";
        public const string NAME = "sysobjkeycrypts";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// Ordinals are 1-based and contiguous through 6.
        /// </summary>
        public const int CLASS_COLUMN_ID = 1;
        public const int ID_COLUMN_ID = 2;
        public const int THUMBPRINT_COLUMN_ID = 3;
        /// <summary>
        /// TYPE_COLUMN_ID is ordinal 4, not the TYPE code constant.
        /// </summary>
        public const int TYPE_COLUMN_ID = 4;
        public const int CRYPTO_COLUMN_ID = 5;
        public const int STATUS_COLUMN_ID = 6;
    }
}

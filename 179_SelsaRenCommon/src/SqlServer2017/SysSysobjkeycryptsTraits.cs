/*
 * Constants for [sys].[sysobjkeycrypts]: object ID 94, type code "S" with all four flags true, and
 * ordinals 1 to 6 from CLASS to STATUS.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysSysobjkeycryptsTraits
    {
        public const string FULL_NAME = "[sys].[sysobjkeycrypts]";
        public const int ID = 94;
        public const string SCHEMA = "sys";
        public const string NAME = "sysobjkeycrypts";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int CLASS_COLUMN_ID = 1;
        public const int ID_COLUMN_ID = 2;
        public const int THUMBPRINT_COLUMN_ID = 3;
        /// <summary>
        /// Position of a column named TYPE, distinct from the TYPE constant "S".
        /// </summary>
        public const int TYPE_COLUMN_ID = 4;
        public const int CRYPTO_COLUMN_ID = 5;
        public const int STATUS_COLUMN_ID = 6;
    }
}

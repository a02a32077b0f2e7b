/*
 * Constants for the system table [sys].[sysobjkeycrypts], object ID 94, giving its type code, its
 * four true flags and the IDs of six columns.
 */
namespace SelsaRen.Common.SqlServer2014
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
        /// TYPE_COLUMN_ID is a column ID (4) and is separate from the class's own TYPE code "S".
        /// </summary>
        public const int TYPE_COLUMN_ID = 4;
        public const int CRYPTO_COLUMN_ID = 5;
        public const int STATUS_COLUMN_ID = 6;
    }
}

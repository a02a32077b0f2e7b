/*
 * Constants for [sys].[database_mirroring_endpoints]: its bracketed full name and its name parts,
 * identifier -235, type code V, false flags, and the ordinals of its 18 columns. Most of these
 * columns come as a numeric code directly followed by its description column.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDatabaseMirroringEndpointsTraits
    {
        public const string FULL_NAME = "[sys].[database_mirroring_endpoints]";
        public const int ID = -235;
        public const string SCHEMA = "sys";
        public const string NAME = "database_mirroring_endpoints";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ordinals are 1-based and contiguous, from NAME at 1 to ENCRYPTION_ALGORITHM_DESC at 18.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int ENDPOINT_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        public const int PROTOCOL_COLUMN_ID = 4;
        public const int PROTOCOL_DESC_COLUMN_ID = 5;
        /// <summary>
        /// The view's own type column at 6 and its description at 7, not to be confused with the
        /// TYPE constant V.
        /// </summary>
        public const int TYPE_COLUMN_ID = 6;
        public const int TYPE_DESC_COLUMN_ID = 7;
        public const int STATE_COLUMN_ID = 8;
        public const int STATE_DESC_COLUMN_ID = 9;
        public const int IS_ADMIN_ENDPOINT_COLUMN_ID = 10;
        /// <summary>
        /// The code and description pairs are PROTOCOL at 4 and 5, TYPE at 6 and 7, STATE at 8 and
        /// 9, ROLE at 11 and 12, CONNECTION_AUTH at 14 and 15, and ENCRYPTION_ALGORITHM at 17 and
        /// 18. Inserting a column shifts every pair after it.
        /// </summary>
        public const int ROLE_COLUMN_ID = 11;
        public const int ROLE_DESC_COLUMN_ID = 12;
        public const int IS_ENCRYPTION_ENABLED_COLUMN_ID = 13;
        public const int CONNECTION_AUTH_COLUMN_ID = 14;
        public const int CONNECTION_AUTH_DESC_COLUMN_ID = 15;
        public const int CERTIFICATE_ID_COLUMN_ID = 16;
        public const int ENCRYPTION_ALGORITHM_COLUMN_ID = 17;
        public const int ENCRYPTION_ALGORITHM_DESC_COLUMN_ID = 18;
    }
}

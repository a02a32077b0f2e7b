/*
 * Provides const metadata for the sys.servers view: bracketed and split names, a negative ID, a
 * type code, four object-kind flags that are all false, and the 1-based positions of 25 columns.
 * Callers read the values as they stand, and there is no method or shared state.
 */
using System.Diagnostics.CodeAnalysis;



namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Static class representing [sys].[servers] view and its traits (columns, etc.).
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class SysServersTraits
    {
        public const string FULL_NAME = "[sys].[servers]";

        public const int ID = -220;

        public const string SCHEMA = "sys";
        public const string NAME = "servers";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Positions run from 1 to 25 with no gaps, so MODIFY_DATE_COLUMN_ID at 25 also gives the
        /// column count, and a zero-based reader would use 24 for it.
        /// </summary>
        public const int SERVER_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int PRODUCT_COLUMN_ID = 3;
        public const int PROVIDER_COLUMN_ID = 4;
        public const int DATA_SOURCE_COLUMN_ID = 5;
        public const int LOCATION_COLUMN_ID = 6;
        public const int PROVIDER_STRING_COLUMN_ID = 7;
        public const int CATALOG_COLUMN_ID = 8;
        public const int CONNECT_TIMEOUT_COLUMN_ID = 9;
        public const int QUERY_TIMEOUT_COLUMN_ID = 10;
        public const int IS_LINKED_COLUMN_ID = 11;
        public const int IS_REMOTE_LOGIN_ENABLED_COLUMN_ID = 12;
        public const int IS_RPC_OUT_ENABLED_COLUMN_ID = 13;
        public const int IS_DATA_ACCESS_ENABLED_COLUMN_ID = 14;
        /// <summary>
        /// IS_COLLATION_COMPATIBLE, USES_REMOTE_COLLATION and COLLATION_NAME sit together at 15 to
        /// 17.
        /// </summary>
        public const int IS_COLLATION_COMPATIBLE_COLUMN_ID = 15;
        public const int USES_REMOTE_COLLATION_COLUMN_ID = 16;
        public const int COLLATION_NAME_COLUMN_ID = 17;
        public const int LAZY_SCHEMA_VALIDATION_COLUMN_ID = 18;
        /// <summary>
        /// IS_SYSTEM_COLUMN_ID 19 is a column position and is unrelated to the IS_SYSTEM_TABLE flag
        /// above.
        /// </summary>
        public const int IS_SYSTEM_COLUMN_ID = 19;
        public const int IS_PUBLISHER_COLUMN_ID = 20;
        public const int IS_SUBSCRIBER_COLUMN_ID = 21;
        public const int IS_DISTRIBUTOR_COLUMN_ID = 22;
        public const int IS_NONSQL_SUBSCRIBER_COLUMN_ID = 23;
        public const int IS_REMOTE_PROC_TRANSACTION_PROMOTION_ENABLED_COLUMN_ID = 24;
        public const int MODIFY_DATE_COLUMN_ID = 25;
    }

}

/*
 * Supplies constants for the SQL Server catalog view sys.via_endpoints: its bracket-quoted full
 * name, schema and view name, identifier -229, type code V, four flags all false, and 1-based
 * ordinals for its eleven columns in declaration order.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// 
    /// Documentation:
    /// https://learn.microsoft.com/en-us/sql/relational-databases/system-catalog-views/sys-via-endpoints-transact-sql?view=sql-server-ver16
    /// 
    /// Returns a row for each virtual interface adapter (VIA) endpoint that has been created.
    /// </summary>
    public static class SysViaEndpointsTraits
    {
        public const string FULL_NAME = "[sys].[via_endpoints]";
        public const int ID = -229;
        public const string SCHEMA = "sys";
        public const string NAME = "via_endpoints";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int NAME_COLUMN_ID = 1;
        public const int ENDPOINT_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        public const int PROTOCOL_COLUMN_ID = 4;
        public const int PROTOCOL_DESC_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int TYPE_DESC_COLUMN_ID = 7;
        public const int STATE_COLUMN_ID = 8;
        public const int STATE_DESC_COLUMN_ID = 9;
        public const int IS_ADMIN_ENDPOINT_COLUMN_ID = 10;
        /// <summary>
        /// DISCRIMINATOR takes ordinal 11, the slot SysTcpEndpointsTraits gives to PORT. Ordinals 1
        /// to 10 agree between the two classes name for name.
        /// </summary>
        public const int DISCRIMINATOR_COLUMN_ID = 11;
    }
}

/*
 * Describes [sys].[sysservers] for SQL Server 2016 as constants. It is a view, with type code "V",
 * negative object id -212 and all four flags false, followed by the 1-based ordinals of its 30
 * columns. The full name, schema and name must agree with each other, and the ordinals must match
 * the view's column order, because each value is a bare literal.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysSysserversTraits
    {
        public const string FULL_NAME    = "[sys].[sysservers]";
        public const int ID              = -212;
        public const string SCHEMA       = "sys";
        public const string NAME         = "sysservers";
        /// <summary>
        /// "V" is SQL Server's type code for a view. In these classes, the four flags below are
        /// false whenever the type is "V".
        /// </summary>
        public const string TYPE         = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE        = false;
        public const bool IS_FAKE_TABLE   = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ordinals run from 1 to 30 in declaration order. Inserting a column means renumbering
        /// every constant after it.
        /// </summary>
        public const int SRVID_COLUMN_ID = 1;
        public const int SRVSTATUS_COLUMN_ID = 2;
        public const int SRVNAME_COLUMN_ID = 3;
        public const int SRVPRODUCT_COLUMN_ID = 4;
        public const int PROVIDERNAME_COLUMN_ID = 5;
        public const int DATASOURCE_COLUMN_ID = 6;
        public const int LOCATION_COLUMN_ID = 7;
        public const int PROVIDERSTRING_COLUMN_ID = 8;
        public const int SCHEMADATE_COLUMN_ID = 9;
        public const int TOPOLOGYX_COLUMN_ID = 10;
        public const int TOPOLOGYY_COLUMN_ID = 11;
        public const int CATALOG_COLUMN_ID = 12;
        public const int SRVCOLLATION_COLUMN_ID = 13;
        public const int CONNECTTIMEOUT_COLUMN_ID = 14;
        public const int QUERYTIMEOUT_COLUMN_ID = 15;
        public const int SRVNETNAME_COLUMN_ID = 16;
        public const int ISREMOTE_COLUMN_ID = 17;
        public const int RPC_COLUMN_ID = 18;
        public const int PUB_COLUMN_ID = 19;
        public const int SUB_COLUMN_ID = 20;
        public const int DIST_COLUMN_ID = 21;
        public const int DPUB_COLUMN_ID = 22;
        public const int RPCOUT_COLUMN_ID = 23;
        public const int DATAACCESS_COLUMN_ID = 24;
        public const int COLLATIONCOMPATIBLE_COLUMN_ID = 25;
        public const int SYSTEM_COLUMN_ID = 26;
        public const int USEREMOTECOLLATION_COLUMN_ID = 27;
        public const int LAZYSCHEMAVALIDATION_COLUMN_ID = 28;
        public const int COLLATION_COLUMN_ID = 29;
        public const int NONSQLSUB_COLUMN_ID = 30;
    }
}

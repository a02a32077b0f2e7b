/*
 * Constants describing [sys].[sysendpts]: the bracketed full name, object id, schema and name,
 * type "S" with every kind flag true, and ids for twenty columns numbered 1 to 20 in declaration
 * order.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysendptsTraits
    {
        public const string FULL_NAME = "[sys].[sysendpts]";
        public const int ID = 56;
        public const string SCHEMA = "sys";
        public const string NAME = "sysendpts";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        
        public const int ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int PROTOCOL_COLUMN_ID = 3;
        /// <summary>
        /// TYPE_COLUMN_ID, 4, is the position of a TYPE column and is unrelated to the class's TYPE
        /// code "S". TYPEINT, at 9, is a different column.
        /// </summary>
        public const int TYPE_COLUMN_ID = 4;
        public const int BSTAT_COLUMN_ID = 5;
        public const int AFFINITY_COLUMN_ID = 6;
        public const int PSTAT_COLUMN_ID = 7;
        public const int TSTAT_COLUMN_ID = 8;
        public const int TYPEINT_COLUMN_ID = 9;
        /// <summary>
        /// PORT1 and PORT2 are two columns, at 10 and 11.
        /// </summary>
        public const int PORT1_COLUMN_ID = 10;
        public const int PORT2_COLUMN_ID = 11;
        public const int SITE_COLUMN_ID = 12;
        public const int DFLTNS_COLUMN_ID = 13;
        public const int WSDLPROC_COLUMN_ID = 14;
        public const int DFLTDB_COLUMN_ID = 15;
        public const int AUTHREALM_COLUMN_ID = 16;
        public const int DFLTDM_COLUMN_ID = 17;
        public const int MAXCONN_COLUMN_ID = 18;
        public const int ENCALG_COLUMN_ID = 19;
        /// <summary>
        /// AUTHTYPE, at 20, is the last column.
        /// </summary>
        public const int AUTHTYPE_COLUMN_ID = 20;
    }
}

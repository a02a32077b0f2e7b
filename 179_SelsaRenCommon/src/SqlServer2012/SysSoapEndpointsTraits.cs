/*
 * Names the [sys].[soap_endpoints] view and fixes the ordinal of each of its 21 columns, so code
 * reading a row can index columns by number instead of matching names.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSoapEndpointsTraits
    {
        public const string FULL_NAME = "[sys].[soap_endpoints]";
        public const int ID = -230;
        public const string SCHEMA = "sys";
        public const string NAME = "soap_endpoints";
        /// <summary>
        /// Type code V goes with all four flags below set to false, while S-typed classes such as
        /// the sysallocunits one set all four to true.
        /// </summary>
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
        /// <summary>
        /// TYPE_COLUMN_ID is ordinal 6, the position of the view's type column. It is distinct from
        /// the TYPE constant, which holds the view's own object type code.
        /// </summary>
        public const int TYPE_COLUMN_ID = 6;
        public const int TYPE_DESC_COLUMN_ID = 7;
        public const int STATE_COLUMN_ID = 8;
        public const int STATE_DESC_COLUMN_ID = 9;
        public const int IS_ADMIN_ENDPOINT_COLUMN_ID = 10;
        public const int IS_SQL_LANGUAGE_ENABLED_COLUMN_ID = 11;
        public const int WSDL_GENERATOR_PROCEDURE_COLUMN_ID = 12;
        public const int DEFAULT_DATABASE_COLUMN_ID = 13;
        public const int DEFAULT_NAMESPACE_COLUMN_ID = 14;
        public const int DEFAULT_RESULT_SCHEMA_COLUMN_ID = 15;
        public const int DEFAULT_RESULT_SCHEMA_DESC_COLUMN_ID = 16;
        public const int IS_XML_CHARSET_ENFORCED_COLUMN_ID = 17;
        public const int IS_SESSION_ENABLED_COLUMN_ID = 18;
        public const int SESSION_TIMEOUT_COLUMN_ID = 19;
        public const int LOGIN_TYPE_COLUMN_ID = 20;
        public const int HEADER_LIMIT_COLUMN_ID = 21;
    }
}

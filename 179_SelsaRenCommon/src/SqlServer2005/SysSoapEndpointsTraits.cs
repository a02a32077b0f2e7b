/*
 * Holds compile-time constants for [sys].[soap_endpoints]: bracketed full name, a fixed negative
 * ID, schema and name parts, type code "V", four false flags, and ordinals 1 through 21 for its
 * columns. No methods or state exist; callers read the constants directly.
 */
using System.Security.Permissions;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using System.Security.AccessControl;
using System.Windows.Forms;
using System;
using System.Drawing.Imaging;

namespace SelsaRen.Common.SqlServer2005
{
    public static class SysSoapEndpointsTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[soap_endpoints]";  
        public const int ID = -230;
        
        public const string SCHEMA = "sys";
        public const string NAME = "soap_endpoints";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int NAME_COLUMN_ID = 1;
        /// <summary>
        /// Ordinals 1 through 10 use the same names and numbers as SysServiceBrokerEndpointsTraits,
        /// NAME through IS_ADMIN_ENDPOINT; the two classes differ from 11 on.
        /// </summary>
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
        /// From here the ordinals continue by one with no gaps, so HEADER_LIMIT at 21 equals the
        /// column count; inserting a column would renumber every later constant.
        /// </summary>
        public const int IS_SQL_LANGUAGE_ENABLED_COLUMN_ID = 11;
        public const int WSDL_GENERATOR_PROCEDURE_COLUMN_ID = 12;
        public const int DEFAULT_DATABASE_COLUMN_ID = 13;
        public const int DEFAULT_NAMESPACE_COLUMN_ID = 14;
        public const int DEFAULT_RESULT_SCHEMA_COLUMN_ID = 15;
        /// <summary>
        /// DEFAULT_RESULT_SCHEMA and its description take adjacent ordinals 15 and 16, like the
        /// other code and description pairs above.
        /// </summary>
        public const int DEFAULT_RESULT_SCHEMA_DESC_COLUMN_ID = 16;
        public const int IS_XML_CHARSET_ENFORCED_COLUMN_ID = 17;
        public const int IS_SESSION_ENABLED_COLUMN_ID = 18;
        public const int SESSION_TIMEOUT_COLUMN_ID = 19;
        public const int LOGIN_TYPE_COLUMN_ID = 20;
        public const int HEADER_LIMIT_COLUMN_ID = 21;
    }
}

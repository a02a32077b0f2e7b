/*
 * Holds compile-time constants for [sys].[servers]: bracketed full name, a fixed negative ID,
 * schema and name parts, type code "V", four flags that are all false, and ordinals 1 through 24
 * for its columns. There are no methods or state; callers read the constants directly.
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
    public static class SysServersTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[servers]";  
        public const int ID = -220;
        
        /// <summary>
        /// FULL_NAME is SCHEMA and NAME each wrapped in brackets and joined by a dot: "sys" and
        /// "servers" give "[sys].[servers]", so all three must change together.
        /// </summary>
        public const string SCHEMA = "sys";
        public const string NAME = "servers";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int SERVER_ID_COLUMN_ID = 1;
        /// <summary>
        /// Here SERVER_ID takes ordinal 1 and NAME ordinal 2, so callers should use the named
        /// constant rather than assume NAME comes first.
        /// </summary>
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
        public const int IS_COLLATION_COMPATIBLE_COLUMN_ID = 15;
        public const int USES_REMOTE_COLLATION_COLUMN_ID = 16;
        public const int COLLATION_NAME_COLUMN_ID = 17;
        public const int LAZY_SCHEMA_VALIDATION_COLUMN_ID = 18;
        /// <summary>
        /// IS_SYSTEM_COLUMN_ID is the ordinal of a column, 19, and is separate from the
        /// IS_SYSTEM_TABLE flag above; ordinals continue by one up to MODIFY_DATE at 24.
        /// </summary>
        public const int IS_SYSTEM_COLUMN_ID = 19;
        public const int IS_PUBLISHER_COLUMN_ID = 20;
        public const int IS_SUBSCRIBER_COLUMN_ID = 21;
        public const int IS_DISTRIBUTOR_COLUMN_ID = 22;
        public const int IS_NONSQL_SUBSCRIBER_COLUMN_ID = 23;
        public const int MODIFY_DATE_COLUMN_ID = 24;
    }
}

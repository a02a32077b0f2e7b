/*
 * Holds compile-time constants for [sys].[service_broker_endpoints]: bracketed full name, a fixed
 * negative ID, schema and name parts, type code "V", four false flags, and ordinals 1 through 17
 * for its columns. Every member is const, so the class has no run-time state.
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
    public static class SysServiceBrokerEndpointsTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[service_broker_endpoints]";  
        public const int ID = -231;
        
        public const string SCHEMA = "sys";
        public const string NAME = "service_broker_endpoints";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int NAME_COLUMN_ID = 1;
        public const int ENDPOINT_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        /// <summary>
        /// Code and description columns sit in adjacent pairs: PROTOCOL 4 and 5, TYPE 6 and 7,
        /// STATE 8 and 9, CONNECTION_AUTH 13 and 14, ENCRYPTION_ALGORITHM 16 and 17.
        /// </summary>
        public const int PROTOCOL_COLUMN_ID = 4;
        public const int PROTOCOL_DESC_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int TYPE_DESC_COLUMN_ID = 7;
        public const int STATE_COLUMN_ID = 8;
        public const int STATE_DESC_COLUMN_ID = 9;
        public const int IS_ADMIN_ENDPOINT_COLUMN_ID = 10;
        public const int IS_MESSAGE_FORWARDING_ENABLED_COLUMN_ID = 11;
        public const int MESSAGE_FORWARDING_SIZE_COLUMN_ID = 12;
        public const int CONNECTION_AUTH_COLUMN_ID = 13;
        public const int CONNECTION_AUTH_DESC_COLUMN_ID = 14;
        /// <summary>
        /// Ordinals stay consecutive past this point, so the last one, 17, equals the column count.
        /// </summary>
        public const int CERTIFICATE_ID_COLUMN_ID = 15;
        public const int ENCRYPTION_ALGORITHM_COLUMN_ID = 16;
        public const int ENCRYPTION_ALGORITHM_DESC_COLUMN_ID = 17;
    }
}

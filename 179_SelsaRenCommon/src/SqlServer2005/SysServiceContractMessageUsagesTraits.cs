/*
 * Holds compile-time constants for [sys].[service_contract_message_usages]: bracketed full name, a
 * fixed negative ID, schema and name parts, type code "V", four false flags, and ordinals for four
 * columns.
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
    public static class SysServiceContractMessageUsagesTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[service_contract_message_usages]";  
        public const int ID = -443;
        
        public const string SCHEMA = "sys";
        public const string NAME = "service_contract_message_usages";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int SERVICE_CONTRACT_ID_COLUMN_ID = 1;
        public const int MESSAGE_TYPE_ID_COLUMN_ID = 2;
        /// <summary>
        /// The two flag columns take ordinals 3 and 4, after the two ID columns at 1 and 2.
        /// </summary>
        public const int IS_SENT_BY_INITIATOR_COLUMN_ID = 3;
        public const int IS_SENT_BY_TARGET_COLUMN_ID = 4;
    }
}

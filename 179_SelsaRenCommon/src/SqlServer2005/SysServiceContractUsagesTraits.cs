/*
 * Holds compile-time constants for [sys].[service_contract_usages]: full name, a fixed negative
 * ID, schema, name, type code "V", four false flags, and ordinals for its two columns.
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
    public static class SysServiceContractUsagesTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[service_contract_usages]";  
        public const int ID = -445;
        
        public const string SCHEMA = "sys";
        public const string NAME = "service_contract_usages";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int SERVICE_ID_COLUMN_ID = 1;
        /// <summary>
        /// SERVICE_ID takes 1 and SERVICE_CONTRACT_ID 2; a reader by position must keep this order.
        /// </summary>
        public const int SERVICE_CONTRACT_ID_COLUMN_ID = 2;
    }
}

/*
 * Holds compile-time constants for [sys].[service_contracts]: full name, a fixed negative ID,
 * schema, name, type code "V", four false flags, and ordinals for three columns.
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
    public static class SysServiceContractsTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[service_contracts]";  
        public const int ID = -442;
        
        public const string SCHEMA = "sys";
        public const string NAME = "service_contracts";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int NAME_COLUMN_ID = 1;
        /// <summary>
        /// Ordinals are 1-based and consecutive, with NAME first and PRINCIPAL_ID last at 3.
        /// </summary>
        public const int SERVICE_CONTRACT_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
    }
}

/*
 * Holds compile-time constants for [sys].[services]: full name, a fixed negative ID, schema, name,
 * type code "V", four false flags, and ordinals for four columns.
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
    public static class SysServicesTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[services]";  
        public const int ID = -444;
        
        public const string SCHEMA = "sys";
        public const string NAME = "services";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int NAME_COLUMN_ID = 1;
        public const int SERVICE_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        /// <summary>
        /// Ordinals are consecutive from NAME at 1, so SERVICE_QUEUE_ID at 4 is the last column.
        /// </summary>
        public const int SERVICE_QUEUE_ID_COLUMN_ID = 4;
    }
}

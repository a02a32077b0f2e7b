/*
 * Holds compile-time constants for [sys].[routes]: bracketed full name, a fixed negative ID,
 * schema and name parts, type code "V", four false flags, and ordinals 1 through 8 for its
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
    public static class SysRoutesTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[routes]";  
        /// <summary>
        /// ID is a plain negative literal; nothing in the class derives or checks it, and it
        /// differs from the IDs of the sibling classes here.
        /// </summary>
        public const int ID = -461;
        
        public const string SCHEMA = "sys";
        public const string NAME = "routes";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int NAME_COLUMN_ID = 1;
        public const int ROUTE_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        public const int REMOTE_SERVICE_NAME_COLUMN_ID = 4;
        public const int BROKER_INSTANCE_COLUMN_ID = 5;
        public const int LIFETIME_COLUMN_ID = 6;
        public const int ADDRESS_COLUMN_ID = 7;
        public const int MIRROR_ADDRESS_COLUMN_ID = 8;
    }
}

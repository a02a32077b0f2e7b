/*
 * Holds compile-time constants for [sys].[service_message_types]: bracketed full name, a fixed
 * negative ID, schema and name parts, type code "V", four false flags, and ordinals 1 through 6
 * for its columns.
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
    public static class SysServiceMessageTypesTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[service_message_types]";  
        public const int ID = -441;
        
        public const string SCHEMA = "sys";
        public const string NAME = "service_message_types";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int NAME_COLUMN_ID = 1;
        public const int MESSAGE_TYPE_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        /// <summary>
        /// VALIDATION and VALIDATION_DESC take adjacent ordinals 4 and 5, and XML_COLLECTION_ID
        /// closes the list at 6.
        /// </summary>
        public const int VALIDATION_COLUMN_ID = 4;
        public const int VALIDATION_DESC_COLUMN_ID = 5;
        public const int XML_COLLECTION_ID_COLUMN_ID = 6;
    }
}

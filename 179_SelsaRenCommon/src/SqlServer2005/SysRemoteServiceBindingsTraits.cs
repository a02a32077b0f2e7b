/*
 * Holds compile-time constants for [sys].[remote_service_bindings]: bracketed full name, a fixed
 * negative ID, schema and name parts, type code "V", four false flags, and ordinals 1 through 7
 * for its columns. No methods or state exist.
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
    public static class SysRemoteServiceBindingsTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[remote_service_bindings]";  
        public const int ID = -460;
        
        public const string SCHEMA = "sys";
        public const string NAME = "remote_service_bindings";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int NAME_COLUMN_ID = 1;
        /// <summary>
        /// Each ordinal is one more than the previous, ending at IS_ANONYMOUS_ON with 7, which is
        /// also the number of columns listed.
        /// </summary>
        public const int REMOTE_SERVICE_BINDING_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        public const int REMOTE_SERVICE_NAME_COLUMN_ID = 4;
        public const int SERVICE_CONTRACT_ID_COLUMN_ID = 5;
        public const int REMOTE_PRINCIPAL_ID_COLUMN_ID = 6;
        public const int IS_ANONYMOUS_ON_COLUMN_ID = 7;
    }
}

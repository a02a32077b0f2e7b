/*
 * Holds compile-time constants for [sys].[remote_logins]: full name, a fixed negative ID, schema,
 * name, type code "V", four false flags, and ordinals 1 through 4 for its columns.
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
    public static class SysRemoteLoginsTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[remote_logins]";  
        public const int ID = -221;
        
        public const string SCHEMA = "sys";
        public const string NAME = "remote_logins";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int SERVER_ID_COLUMN_ID = 1;
        /// <summary>
        /// Ordinals are 1-based, so REMOTE_NAME at 2 sits right after SERVER_ID; code that indexes
        /// from 0 would have to subtract one.
        /// </summary>
        public const int REMOTE_NAME_COLUMN_ID = 2;
        public const int LOCAL_PRINCIPAL_ID_COLUMN_ID = 3;
        public const int MODIFY_DATE_COLUMN_ID = 4;
    }
}

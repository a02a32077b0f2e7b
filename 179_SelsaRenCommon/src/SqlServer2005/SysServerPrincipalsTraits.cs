/*
 * Holds compile-time constants for [sys].[server_principals]: bracketed full name, a fixed
 * negative ID, schema and name parts, type code "V", four false flags, and ordinals 1 through 11
 * for its columns. No methods exist; callers read the constants directly.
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
    public static class SysServerPrincipalsTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[server_principals]";  
        public const int ID = -217;
        
        public const string SCHEMA = "sys";
        public const string NAME = "server_principals";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int NAME_COLUMN_ID = 1;
        /// <summary>
        /// Ordinals are 1-based and consecutive, so CREDENTIAL_ID at 11 closes the list; adding a
        /// column between existing ones would renumber all later constants.
        /// </summary>
        public const int PRINCIPAL_ID_COLUMN_ID = 2;
        public const int SID_COLUMN_ID = 3;
        public const int TYPE_COLUMN_ID = 4;
        public const int TYPE_DESC_COLUMN_ID = 5;
        public const int IS_DISABLED_COLUMN_ID = 6;
        public const int CREATE_DATE_COLUMN_ID = 7;
        public const int MODIFY_DATE_COLUMN_ID = 8;
        public const int DEFAULT_DATABASE_NAME_COLUMN_ID = 9;
        public const int DEFAULT_LANGUAGE_NAME_COLUMN_ID = 10;
        public const int CREDENTIAL_ID_COLUMN_ID = 11;
    }
}

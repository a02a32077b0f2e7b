/*
 * Holds compile-time constants for [sys].[server_permissions]: bracketed full name, a fixed
 * negative ID, schema and name parts, type code "V", four false flags, and ordinals 1 through 10
 * for its columns. Every member is const, so the class holds no run-time state.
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
    public static class SysServerPermissionsTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[server_permissions]";  
        public const int ID = -219;
        
        public const string SCHEMA = "sys";
        public const string NAME = "server_permissions";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int CLASS_COLUMN_ID = 1;
        /// <summary>
        /// Each code column is followed by its description column at the next ordinal: CLASS 1 and
        /// CLASS_DESC 2, STATE 9 and STATE_DESC 10.
        /// </summary>
        public const int CLASS_DESC_COLUMN_ID = 2;
        public const int MAJOR_ID_COLUMN_ID = 3;
        public const int MINOR_ID_COLUMN_ID = 4;
        public const int GRANTEE_PRINCIPAL_ID_COLUMN_ID = 5;
        public const int GRANTOR_PRINCIPAL_ID_COLUMN_ID = 6;
        public const int TYPE_COLUMN_ID = 7;
        public const int PERMISSION_NAME_COLUMN_ID = 8;
        public const int STATE_COLUMN_ID = 9;
        public const int STATE_DESC_COLUMN_ID = 10;
    }
}

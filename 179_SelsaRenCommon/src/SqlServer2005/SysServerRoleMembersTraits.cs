/*
 * Holds compile-time constants for [sys].[server_role_members]: full name, a fixed negative ID,
 * schema, name, type code "V", four false flags, and ordinals for its two columns.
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
    public static class SysServerRoleMembersTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[server_role_members]";  
        public const int ID = -218;
        
        public const string SCHEMA = "sys";
        public const string NAME = "server_role_members";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int ROLE_PRINCIPAL_ID_COLUMN_ID = 1;
        /// <summary>
        /// The role column takes ordinal 1 and the member column 2, so code that reads by position
        /// must keep this order.
        /// </summary>
        public const int MEMBER_PRINCIPAL_ID_COLUMN_ID = 2;
    }
}

/*
 * Holds compile-time constants for [sys].[securable_classes]: bracketed full name, a fixed
 * negative ID, schema and name parts, type code "V", four false flags, and ordinals for two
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
    public static class SysSecurableClassesTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[securable_classes]";  
        /// <summary>
        /// ID is a literal of much larger magnitude than the three-digit IDs in the sibling
        /// classes; nothing here derives or checks it.
        /// </summary>
        public const int ID = -595552097;
        
        public const string SCHEMA = "sys";
        public const string NAME = "securable_classes";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int CLASS_DESC_COLUMN_ID = 1;
        public const int CLASS_COLUMN_ID = 2;
    }
}

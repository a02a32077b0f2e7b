/*
 * Holds compile-time constants for [sys].[server_assembly_modules]: full name, a fixed negative
 * ID, schema, name, type code "V", four false flags, and ordinals 1 through 5 for its columns.
 * Being const, the values are copied into callers at compile time.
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
    public static class SysServerAssemblyModulesTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[server_assembly_modules]";  
        public const int ID = -239;
        
        public const string SCHEMA = "sys";
        public const string NAME = "server_assembly_modules";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int OBJECT_ID_COLUMN_ID = 1;
        /// <summary>
        /// Ordinals rise by one from OBJECT_ID at 1, so EXECUTE_AS_PRINCIPAL_ID at 5 is the last of
        /// five columns.
        /// </summary>
        public const int ASSEMBLY_ID_COLUMN_ID = 2;
        public const int ASSEMBLY_CLASS_COLUMN_ID = 3;
        public const int ASSEMBLY_METHOD_COLUMN_ID = 4;
        public const int EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID = 5;
    }
}

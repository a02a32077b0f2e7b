/*
 * Holds compile-time constants for [sys].[server_sql_modules]: bracketed full name, a fixed
 * negative ID, schema and name parts, type code "V", four false flags, and ordinals 1 through 5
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
    public static class SysServerSqlModulesTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[server_sql_modules]";  
        public const int ID = -238;
        
        public const string SCHEMA = "sys";
        public const string NAME = "server_sql_modules";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int OBJECT_ID_COLUMN_ID = 1;
        /// <summary>
        /// Ordinals run consecutively from OBJECT_ID at 1 to EXECUTE_AS_PRINCIPAL_ID at 5, one per
        /// listed column.
        /// </summary>
        public const int DEFINITION_COLUMN_ID = 2;
        public const int USES_ANSI_NULLS_COLUMN_ID = 3;
        public const int USES_QUOTED_IDENTIFIER_COLUMN_ID = 4;
        public const int EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID = 5;
    }
}

/*
 * Holds compile-time constants for [sys].[procedures]: bracketed full name, a fixed negative ID,
 * schema and name parts, type code "V", four false flags, and ordinals 1 through 16 for its
 * columns. Nothing runs at run time; every member is a const.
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
    public static class SysProceduresTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[procedures]";  
        public const int ID = -411;
        
        public const string SCHEMA = "sys";
        public const string NAME = "procedures";
        public const string TYPE = "V";

        /// <summary>
        /// All four object flags are false for this view, as in the sibling classes.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int NAME_COLUMN_ID = 1;
        /// <summary>
        /// Ordinals rise by one from NAME at 1 to SKIPS_REPL_CONSTRAINTS at 16; inserting a column
        /// in the middle would shift every later constant.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        public const int SCHEMA_ID_COLUMN_ID = 4;
        public const int PARENT_OBJECT_ID_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int TYPE_DESC_COLUMN_ID = 7;
        public const int CREATE_DATE_COLUMN_ID = 8;
        public const int MODIFY_DATE_COLUMN_ID = 9;
        public const int IS_MS_SHIPPED_COLUMN_ID = 10;
        public const int IS_PUBLISHED_COLUMN_ID = 11;
        public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
        public const int IS_AUTO_EXECUTED_COLUMN_ID = 13;
        public const int IS_EXECUTION_REPLICATED_COLUMN_ID = 14;
        public const int IS_REPL_SERIALIZABLE_ONLY_COLUMN_ID = 15;
        public const int SKIPS_REPL_CONSTRAINTS_COLUMN_ID = 16;
    }
}

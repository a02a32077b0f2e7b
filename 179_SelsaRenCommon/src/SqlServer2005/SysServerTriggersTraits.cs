/*
 * Holds compile-time constants for [sys].[server_triggers]: bracketed full name, a fixed negative
 * ID, schema and name parts, type code "V", four false flags, and ordinals 1 through 11 for its
 * columns. Being const, every value is fixed at compile time and copied into callers.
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
    public static class SysServerTriggersTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[server_triggers]";  
        public const int ID = -236;
        
        public const string SCHEMA = "sys";
        public const string NAME = "server_triggers";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int NAME_COLUMN_ID = 1;
        public const int OBJECT_ID_COLUMN_ID = 2;
        /// <summary>
        /// Parent, type and date columns each take the next ordinal in turn, from PARENT_CLASS at 3
        /// through IS_DISABLED at 11, with no gaps.
        /// </summary>
        public const int PARENT_CLASS_COLUMN_ID = 3;
        public const int PARENT_CLASS_DESC_COLUMN_ID = 4;
        public const int PARENT_ID_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int TYPE_DESC_COLUMN_ID = 7;
        public const int CREATE_DATE_COLUMN_ID = 8;
        public const int MODIFY_DATE_COLUMN_ID = 9;
        public const int IS_MS_SHIPPED_COLUMN_ID = 10;
        public const int IS_DISABLED_COLUMN_ID = 11;
    }
}

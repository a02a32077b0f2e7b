/*
 * Holds compile-time constants for [sys].[partition_schemes]: bracketed full name, a fixed
 * negative ID, schema and name parts, type code "V", four false flags, and ordinals for six
 * columns. No methods exist.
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
    public static class SysPartitionSchemesTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[partition_schemes]";  
        public const int ID = -438;
        
        public const string SCHEMA = "sys";
        public const string NAME = "partition_schemes";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int NAME_COLUMN_ID = 1;
        public const int DATA_SPACE_ID_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
        public const int TYPE_DESC_COLUMN_ID = 4;
        public const int IS_DEFAULT_COLUMN_ID = 5;
        /// <summary>
        /// The last ordinal, 6, equals the column count because ordinals start at 1 and rise by
        /// one; a new trailing column would take 7.
        /// </summary>
        public const int FUNCTION_ID_COLUMN_ID = 6;
    }
}

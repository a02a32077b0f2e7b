/*
 * Holds compile-time constants for [sys].[partitions]: bracketed full name, a fixed negative ID,
 * schema and name parts, type code "V", four false flags, and 1-based ordinals for six columns.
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
    public static class SysPartitionsTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[partitions]";  
        public const int ID = -399;
        
        public const string SCHEMA = "sys";
        public const string NAME = "partitions";
        /// <summary>
        /// TYPE is the one-character code "V", the same value every sibling class in this document
        /// gives its TYPE.
        /// </summary>
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int PARTITION_ID_COLUMN_ID = 1;
        public const int OBJECT_ID_COLUMN_ID = 2;
        public const int INDEX_ID_COLUMN_ID = 3;
        public const int PARTITION_NUMBER_COLUMN_ID = 4;
        public const int HOBT_ID_COLUMN_ID = 5;
        public const int ROWS_COLUMN_ID = 6;
    }
}

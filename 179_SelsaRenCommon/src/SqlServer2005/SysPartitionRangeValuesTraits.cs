/*
 * Holds compile-time constants for [sys].[partition_range_values]: full name, a fixed negative ID,
 * schema, name, type code "V", four false flags, and ordinals for its four columns.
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
    public static class SysPartitionRangeValuesTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[partition_range_values]";  
        public const int ID = -435;
        
        public const string SCHEMA = "sys";
        public const string NAME = "partition_range_values";
        public const string TYPE = "V";

        /// <summary>
        /// This flag and the three after it mark the object as neither a system table, a table, a
        /// fake table nor a table function; each is false.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int FUNCTION_ID_COLUMN_ID = 1;
        public const int BOUNDARY_ID_COLUMN_ID = 2;
        public const int PARAMETER_ID_COLUMN_ID = 3;
        public const int VALUE_COLUMN_ID = 4;
    }
}

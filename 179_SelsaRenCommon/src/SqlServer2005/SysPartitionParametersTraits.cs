/*
 * Holds compile-time constants for [sys].[partition_parameters]: full name, a fixed negative ID,
 * schema, name, type code "V", four false flags, and ordinals 1 through 7 for its columns. No
 * methods or shared state exist.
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
    public static class SysPartitionParametersTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[partition_parameters]";  
        public const int ID = -434;
        
        public const string SCHEMA = "sys";
        public const string NAME = "partition_parameters";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int FUNCTION_ID_COLUMN_ID = 1;
        /// <summary>
        /// Ordinals run consecutively from 1 with no gaps or repeats; as const fields they are
        /// copied into calling assemblies at compile time, so a changed value needs those callers
        /// rebuilt.
        /// </summary>
        public const int PARAMETER_ID_COLUMN_ID = 2;
        public const int SYSTEM_TYPE_ID_COLUMN_ID = 3;
        public const int MAX_LENGTH_COLUMN_ID = 4;
        public const int PRECISION_COLUMN_ID = 5;
        public const int SCALE_COLUMN_ID = 6;
        public const int COLLATION_NAME_COLUMN_ID = 7;
    }
}

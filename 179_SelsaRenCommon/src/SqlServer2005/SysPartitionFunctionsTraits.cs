/*
 * Holds compile-time constants for the view [sys].[partition_functions]: bracketed full name, a
 * fixed negative ID, schema and name parts, type code "V", four flags that are all false, and
 * column ordinals 1 through 8. There are no methods or state; callers read the constants directly.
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
    public static class SysPartitionFunctionsTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[partition_functions]";  
        public const int ID = -433;
        
        /// <summary>
        /// FULL_NAME is these two parts each wrapped in square brackets and joined by a dot, so a
        /// change to either part means changing FULL_NAME as well.
        /// </summary>
        public const string SCHEMA = "sys";
        public const string NAME = "partition_functions";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int NAME_COLUMN_ID = 1;
        public const int FUNCTION_ID_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
        public const int TYPE_DESC_COLUMN_ID = 4;
        public const int FANOUT_COLUMN_ID = 5;
        public const int BOUNDARY_VALUE_ON_RIGHT_COLUMN_ID = 6;
        public const int CREATE_DATE_COLUMN_ID = 7;
        public const int MODIFY_DATE_COLUMN_ID = 8;
    }
}

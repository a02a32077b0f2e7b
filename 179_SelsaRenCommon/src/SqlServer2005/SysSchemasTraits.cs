/*
 * Holds compile-time constants for [sys].[schemas]: full name, a fixed negative ID, schema, name,
 * type code "V", four false flags, and ordinals for three columns.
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
    public static class SysSchemasTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[schemas]";  
        public const int ID = -425;
        
        public const string SCHEMA = "sys";
        public const string NAME = "schemas";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int NAME_COLUMN_ID = 1;
        /// <summary>
        /// Ordinals are consecutive from 1; SCHEMA_ID here is a column ordinal and unrelated to the
        /// SCHEMA string constant above.
        /// </summary>
        public const int SCHEMA_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
    }
}

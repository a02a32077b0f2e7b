/*
 * Holds compile-time constants for [sys].[server_events]: full name, a fixed negative ID, schema,
 * name, type code "V", four false flags, and ordinals for three columns.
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
    public static class SysServerEventsTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[server_events]";  
        public const int ID = -234;
        
        public const string SCHEMA = "sys";
        public const string NAME = "server_events";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int OBJECT_ID_COLUMN_ID = 1;
        /// <summary>
        /// TYPE_COLUMN_ID is the ordinal 2 of a column and is separate from the TYPE constant "V"
        /// that describes the view itself.
        /// </summary>
        public const int TYPE_COLUMN_ID = 2;
        public const int TYPE_DESC_COLUMN_ID = 3;
    }
}

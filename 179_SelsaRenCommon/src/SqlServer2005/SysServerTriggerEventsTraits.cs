/*
 * Holds compile-time constants for [sys].[server_trigger_events]: full name, a fixed negative ID,
 * schema, name, type code "V", four false flags, and ordinals 1 through 5 for its columns.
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
    public static class SysServerTriggerEventsTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[server_trigger_events]";  
        public const int ID = -237;
        
        public const string SCHEMA = "sys";
        public const string NAME = "server_trigger_events";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int TYPE_COLUMN_ID = 2;
        public const int TYPE_DESC_COLUMN_ID = 3;
        /// <summary>
        /// IS_FIRST and IS_LAST take ordinals 4 and 5, following TYPE and TYPE_DESC at 2 and 3
        /// without gaps.
        /// </summary>
        public const int IS_FIRST_COLUMN_ID = 4;
        public const int IS_LAST_COLUMN_ID = 5;
    }
}

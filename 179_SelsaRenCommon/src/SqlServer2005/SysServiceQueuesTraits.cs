/*
 * Holds compile-time constants for [sys].[service_queues]: bracketed full name, a fixed negative
 * ID, schema and name parts, type code "V", four false flags, and ordinals 1 through 19 for its
 * columns. Nothing runs at run time; every member is const and copied into callers at compile
 * time.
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
    public static class SysServiceQueuesTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[service_queues]";  
        public const int ID = -421;
        
        public const string SCHEMA = "sys";
        public const string NAME = "service_queues";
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
        /// The first twelve ordinals match the same names and numbers in SysProceduresTraits, NAME
        /// at 1 through IS_SCHEMA_PUBLISHED at 12; the queue columns follow from 13.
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
        public const int MAX_READERS_COLUMN_ID = 13;
        public const int ACTIVATION_PROCEDURE_COLUMN_ID = 14;
        public const int EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID = 15;
        /// <summary>
        /// The four IS_*_ENABLED ordinals run 16 through 19, so IS_RETENTION_ENABLED at 19 equals
        /// the column count.
        /// </summary>
        public const int IS_ACTIVATION_ENABLED_COLUMN_ID = 16;
        public const int IS_RECEIVE_ENABLED_COLUMN_ID = 17;
        public const int IS_ENQUEUE_ENABLED_COLUMN_ID = 18;
        public const int IS_RETENTION_ENABLED_COLUMN_ID = 19;
    }
}

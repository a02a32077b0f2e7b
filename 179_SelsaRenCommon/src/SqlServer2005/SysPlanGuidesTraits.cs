/*
 * Holds compile-time constants for [sys].[plan_guides]: full name, a fixed negative ID, schema,
 * name, type code "V", four false flags, and ordinals 1 through 12 for its columns. The class is
 * static, so it cannot be instantiated and only its constants are read.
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
    public static class SysPlanGuidesTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[plan_guides]";  
        public const int ID = -485;
        
        public const string SCHEMA = "sys";
        public const string NAME = "plan_guides";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int PLAN_GUIDE_ID_COLUMN_ID = 1;
        /// <summary>
        /// Here the ID column comes first and NAME second, unlike views where NAME takes ordinal 1,
        /// so callers should use the named constant rather than assume a position.
        /// </summary>
        public const int NAME_COLUMN_ID = 2;
        public const int CREATE_DATE_COLUMN_ID = 3;
        public const int MODIFY_DATE_COLUMN_ID = 4;
        public const int IS_DISABLED_COLUMN_ID = 5;
        public const int QUERY_TEXT_COLUMN_ID = 6;
        public const int SCOPE_TYPE_COLUMN_ID = 7;
        public const int SCOPE_TYPE_DESC_COLUMN_ID = 8;
        public const int SCOPE_OBJECT_ID_COLUMN_ID = 9;
        public const int SCOPE_BATCH_COLUMN_ID = 10;
        public const int PARAMETERS_COLUMN_ID = 11;
        public const int HINTS_COLUMN_ID = 12;
    }
}

/*
 * Names the sys.all_objects catalog view through constants: the same identity fields and false
 * flags as the sibling trait classes, then column positions 1 to 12.
 */
namespace SelsaRen.Common.SqlServer2008
{
    // sys.system_views

    public static class SysAllObjectsTraits
    {
        public const string FULL_NAME = "[sys].[all_objects]";
        public const int ID = -101;
        public const string SCHEMA = "sys";
        public const string NAME = "all_objects";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        
        /// <summary>
        /// These twelve positions recur unchanged as 1 to 12 in SysAllViewsTraits and
        /// SysCheckConstraintsTraits, and each of those classes continues its list from 13.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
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
    }
}

/*
 * Constants for [sys].[sysfilegroups], a type "V" object with a negative id, all kind flags false
 * and four columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysfilegroupsTraits
    {
        public const string FULL_NAME = "[sys].[sysfilegroups]";
        public const int ID = -142;
        public const string SCHEMA = "sys";
        public const string NAME = "sysfilegroups";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        
        /// <summary>
        /// GROUPID comes first at 1 and GROUPNAME last at 4, in declaration order.
        /// </summary>
        public const int GROUPID_COLUMN_ID = 1;
        public const int ALLOCPOLICY_COLUMN_ID = 2;
        public const int STATUS_COLUMN_ID = 3;
        public const int GROUPNAME_COLUMN_ID = 4;
    }
}

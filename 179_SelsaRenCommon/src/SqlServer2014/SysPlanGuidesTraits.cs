/*
 * Gives the SQL Server 2014 view sys.plan_guides as constants for its names, id, view type code,
 * flags and twelve column ordinals.
 */
#pragma warning disable CS1591

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysPlanGuidesTraits
    {
        public const string FULL_NAME = "[sys].[plan_guides]";
        public const int ID = -485;
        public const string SCHEMA = "sys";
        public const string NAME = "plan_guides";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// PLAN_GUIDE_ID is column 1 and NAME is column 2, the reverse of SysObjectsTraits, where
        /// NAME is 1 and OBJECT_ID is 2.
        /// </summary>
        public const int PLAN_GUIDE_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int CREATE_DATE_COLUMN_ID = 3;
        public const int MODIFY_DATE_COLUMN_ID = 4;
        public const int IS_DISABLED_COLUMN_ID = 5;
        public const int QUERY_TEXT_COLUMN_ID = 6;
        /// <summary>
        /// SCOPE_TYPE and SCOPE_TYPE_DESC sit together at 7 and 8, followed by two more scope
        /// columns at 9 and 10.
        /// </summary>
        public const int SCOPE_TYPE_COLUMN_ID = 7;
        public const int SCOPE_TYPE_DESC_COLUMN_ID = 8;
        public const int SCOPE_OBJECT_ID_COLUMN_ID = 9;
        public const int SCOPE_BATCH_COLUMN_ID = 10;
        public const int PARAMETERS_COLUMN_ID = 11;
        public const int HINTS_COLUMN_ID = 12;
    }
}

#pragma warning restore CS1591

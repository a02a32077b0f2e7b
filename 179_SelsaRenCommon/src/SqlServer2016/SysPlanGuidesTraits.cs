/*
 * Collects compile-time metadata for [sys].[plan_guides]: bracketed and split names, a negative
 * ID, the type code "V", four false flags, and twelve column positions numbered 1 to 12 without
 * gaps. Like the other classes here, it has no methods and no state, so nothing needs to be set up
 * before use.
 */
namespace SelsaRen.Common.SqlServer2016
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

        public const int PLAN_GUIDE_ID_COLUMN_ID = 1;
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

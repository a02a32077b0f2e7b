/*
 * Holds compile-time constants for sys.fn_listextendedproperty: its name parts, id, "TF" type
 * code, four false flags and ordinals 1 to 4 for the object type, object name, property name and
 * value columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysFnListextendedpropertyTraits
    {
        public const string FULL_NAME = "[sys].[fn_listextendedproperty]";
        public const int ID = -572068538;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_listextendedproperty";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int OBJTYPE_COLUMN_ID = 1;
        public const int OBJNAME_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int VALUE_COLUMN_ID = 4;
    }
}

/*
 * Holds compile-time facts about the view [sys].[parameter_type_usages]: its bracketed full name,
 * its schema and short name, a negative ID, a type code, four category flags, and the 1-based
 * positions of its three columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysParameterTypeUsagesTraits
    {
        public const string FULL_NAME = "[sys].[parameter_type_usages]";
        public const int ID = -480;
        public const string SCHEMA = "sys";
        public const string NAME = "parameter_type_usages";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int PARAMETER_ID_COLUMN_ID = 2;
        public const int USER_TYPE_ID_COLUMN_ID = 3;
    }
}

/*
 * Constants for [sys].[sysobjvalues]: object ID 60, type code "S" with all four flags true, and
 * six column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysSysobjvaluesTraits
    {
        public const string FULL_NAME = "[sys].[sysobjvalues]";
        public const int ID = 60;
        public const string SCHEMA = "sys";
        public const string NAME = "sysobjvalues";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int VALCLASS_COLUMN_ID = 1;
        /// <summary>
        /// OBJID and SUBOBJID fill 2 and 3, so VALNUM, VALUE and IMAGEVAL land at 4 to 6. That is
        /// two below their places in [sys].[sysmultiobjvalues].
        /// </summary>
        public const int OBJID_COLUMN_ID = 2;
        public const int SUBOBJID_COLUMN_ID = 3;
        public const int VALNUM_COLUMN_ID = 4;
        public const int VALUE_COLUMN_ID = 5;
        public const int IMAGEVAL_COLUMN_ID = 6;
    }
}

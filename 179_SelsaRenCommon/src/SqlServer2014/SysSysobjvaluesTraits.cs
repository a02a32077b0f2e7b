/*
 * Constants for [sys].[sysobjvalues]: its name parts, object ID 60, type "S" with every flag true,
 * and IDs 1 to 6 for its columns.
 */
namespace SelsaRen.Common.SqlServer2014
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

        /// <summary>
        /// This class has no ID_COLUMN_ID; the object column is OBJID_COLUMN_ID, 2.
        /// </summary>
        public const int VALCLASS_COLUMN_ID = 1;
        public const int OBJID_COLUMN_ID = 2;
        public const int SUBOBJID_COLUMN_ID = 3;
        public const int VALNUM_COLUMN_ID = 4;
        public const int VALUE_COLUMN_ID = 5;
        public const int IMAGEVAL_COLUMN_ID = 6;
    }
}

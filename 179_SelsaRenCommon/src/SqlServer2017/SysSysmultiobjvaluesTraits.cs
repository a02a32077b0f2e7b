/*
 * Constants for [sys].[sysmultiobjvalues]: object ID 40, type code "S" with all four flags true,
 * and eight column ordinals from VALCLASS at 1 to IMAGEVAL at 8.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysSysmultiobjvaluesTraits
    {
        public const string FULL_NAME = "[sys].[sysmultiobjvalues]";
        public const int ID = 40;
        public const string SCHEMA = "sys";
        public const string NAME = "sysmultiobjvalues";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int VALCLASS_COLUMN_ID = 1;
        public const int DEPID_COLUMN_ID = 2;
        public const int DEPSUBID_COLUMN_ID = 3;
        public const int INDEPID_COLUMN_ID = 4;
        public const int INDEPSUBID_COLUMN_ID = 5;
        /// <summary>
        /// VALCLASS and the four-column DEPID to INDEPSUBID block come first, which pushes VALNUM,
        /// VALUE and IMAGEVAL to 6, 7 and 8.
        /// </summary>
        public const int VALNUM_COLUMN_ID = 6;
        public const int VALUE_COLUMN_ID = 7;
        public const int IMAGEVAL_COLUMN_ID = 8;
    }
}

/*
 * Names the [dbo].[sysproperties] object and fixes its type code, four kind flags and ordinals 1
 * to 5 for its columns, as constants with no runtime state.
 */
namespace SelsaRen.Common.SqlServer2000
{
    public static class DboSyspropertiesTraits
    {
        public const string FULL_NAME = "[dbo].[sysproperties]";
        public const int ID = 11;
        public const string SCHEMA = "dbo";
        public const string NAME = "sysproperties";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        public const int ID_COLUMN_ID = 1;
        public const int SMALLID_COLUMN_ID = 2;
        /// <summary>
        /// TYPE_COLUMN_ID is a column ordinal, unrelated to the TYPE object code above.
        /// </summary>
        public const int TYPE_COLUMN_ID = 3;
        public const int NAME_COLUMN_ID = 4;
        public const int VALUE_COLUMN_ID = 5;
    }
}

/*
 * Constants for the dm_xe_map_values view: name parts, the view type code, four false flags and
 * four column ids numbered 1 to 4.
 */
using System.Diagnostics.CodeAnalysis;


namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// This class is just a place holder for traits for [sys].[dm_xe_map_valuesTraits].
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class SysDmXeMapValuesTraits
    {
        /// <summary>
        /// Bracketed two-part name; SCHEMA and NAME hold the same parts unquoted.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_xe_map_values]";
        public const int ID = -917034300;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_xe_map_values";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// NAME_COLUMN_ID, 1, is a column id and is unrelated to the NAME constant that holds the
        /// view name.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int OBJECT_PACKAGE_GUID_COLUMN_ID = 2;
        public const int MAP_KEY_COLUMN_ID = 3;
        public const int MAP_VALUE_COLUMN_ID = 4;
    }
}

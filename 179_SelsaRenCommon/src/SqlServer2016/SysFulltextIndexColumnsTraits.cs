/*
 * Describes one SQL Server view with its names, ID, type code, four false flags and five column
 * positions from 1 to 5.
 */
using SelsaRen.Common.SqlServer2016;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysFulltextIndexColumnsTraits
    {
#region ENUMS

#endregion

#region CONSTANTS
        public const string FULL_NAME = "[sys].[fulltext_index_columns]";
        public const int ID = -405;

        public const string SCHEMA = "sys";
        public const string NAME = "fulltext_index_columns";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int OBJECT_ID_COLUMN_ID = 1;
        /// <summary>
        /// COLUMN_ID_COLUMN_ID holds position 2. TYPE_COLUMN_ID_COLUMN_ID at 3 follows the same
        /// suffix pattern and is a position too.
        /// </summary>
        public const int COLUMN_ID_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID_COLUMN_ID = 3;
        public const int LANGUAGE_ID_COLUMN_ID = 4;
        public const int STATISTICAL_SEMANTICS_COLUMN_ID = 5;
#endregion
    }
}

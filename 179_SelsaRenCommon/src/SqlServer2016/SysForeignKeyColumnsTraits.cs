/*
 * Describes one SQL Server view with type code "V": its names, its ID, four false flags and six
 * column positions from 1 to 6.
 */
using SelsaRen.Common.SqlServer2016;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysForeignKeyColumnsTraits
    {
#region ENUMS

#endregion

#region CONSTANTS
        public const string FULL_NAME = "[sys].[foreign_key_columns]";
        public const int ID = -410;

        public const string SCHEMA = "sys";
        public const string NAME = "foreign_key_columns";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int CONSTRAINT_OBJECT_ID_COLUMN_ID = 1;
        /// <summary>
        /// The doubled suffix in CONSTRAINT_COLUMN_ID_COLUMN_ID follows the same pattern as the
        /// other names, so it holds a position, 2, not a column id value.
        /// </summary>
        public const int CONSTRAINT_COLUMN_ID_COLUMN_ID = 2;
        public const int PARENT_OBJECT_ID_COLUMN_ID = 3;
        public const int PARENT_COLUMN_ID_COLUMN_ID = 4;
        public const int REFERENCED_OBJECT_ID_COLUMN_ID = 5;
        public const int REFERENCED_COLUMN_ID_COLUMN_ID = 6;
#endregion
    }
}

/*
 * Records one SQL Server catalog view's bracketed full name, schema and bare name, an ID, the view
 * type code, four false flags and twenty-two column positions numbered 1 through 22.
 */
using SelsaRen.Common.SqlServer2016;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysForeignKeysTraits
    {
#region ENUMS

#endregion

#region CONSTANTS
        public const string FULL_NAME = "[sys].[foreign_keys]";
        public const int ID = -409;

        public const string SCHEMA = "sys";
        public const string NAME = "foreign_keys";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// NAME_COLUMN_ID is position 1 and is unrelated to the NAME constant. Likewise,
        /// TYPE_COLUMN_ID at 6 is unrelated to TYPE.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int OBJECT_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        public const int SCHEMA_ID_COLUMN_ID = 4;
        public const int PARENT_OBJECT_ID_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int TYPE_DESC_COLUMN_ID = 7;
        public const int CREATE_DATE_COLUMN_ID = 8;
        public const int MODIFY_DATE_COLUMN_ID = 9;
        public const int IS_MS_SHIPPED_COLUMN_ID = 10;
        public const int IS_PUBLISHED_COLUMN_ID = 11;
        public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
        public const int REFERENCED_OBJECT_ID_COLUMN_ID = 13;
        public const int KEY_INDEX_ID_COLUMN_ID = 14;
        public const int IS_DISABLED_COLUMN_ID = 15;
        public const int IS_NOT_FOR_REPLICATION_COLUMN_ID = 16;
        public const int IS_NOT_TRUSTED_COLUMN_ID = 17;
        /// <summary>
        /// Each referential action code is followed by its description column: delete at 18 and 19,
        /// update at 20 and 21.
        /// </summary>
        public const int DELETE_REFERENTIAL_ACTION_COLUMN_ID = 18;
        public const int DELETE_REFERENTIAL_ACTION_DESC_COLUMN_ID = 19;
        public const int UPDATE_REFERENTIAL_ACTION_COLUMN_ID = 20;
        public const int UPDATE_REFERENTIAL_ACTION_DESC_COLUMN_ID = 21;
        /// <summary>
        /// IS_SYSTEM_NAMED at 22 is the highest position and matches the column count.
        /// </summary>
        public const int IS_SYSTEM_NAMED_COLUMN_ID = 22;
#endregion
    }
}

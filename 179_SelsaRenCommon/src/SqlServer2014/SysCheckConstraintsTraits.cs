/*
 * Gives the sys.check_constraints view a fixed name and numbers its nineteen columns. The first
 * twelve repeat the SysAllObjectsTraits layout.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysCheckConstraintsTraits
    {
        public const string FULL_NAME = "[sys].[check_constraints]";
        public const int ID = -407;
        public const string SCHEMA = "sys";
        public const string NAME = "check_constraints";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Columns 1 to 12 have the same names and numbers as in SysAllObjectsTraits and
        /// SysAllViewsTraits. Each class holds its own copy, so editing one leaves the others
        /// unchanged.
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
        /// <summary>
        /// From 13 on, the numbers belong to this view alone: 13 is IS_DISABLED here but
        /// IS_REPLICATED in SysAllViewsTraits.
        /// </summary>
        public const int IS_DISABLED_COLUMN_ID = 13;
        public const int IS_NOT_FOR_REPLICATION_COLUMN_ID = 14;
        public const int IS_NOT_TRUSTED_COLUMN_ID = 15;
        /// <summary>
        /// The constant is the column name PARENT_COLUMN_ID plus the usual _COLUMN_ID suffix, which
        /// is why COLUMN_ID appears twice.
        /// </summary>
        public const int PARENT_COLUMN_ID_COLUMN_ID = 16;
        public const int DEFINITION_COLUMN_ID = 17;
        public const int USES_DATABASE_COLLATION_COLUMN_ID = 18;
        public const int IS_SYSTEM_NAMED_COLUMN_ID = 19;
    }
}

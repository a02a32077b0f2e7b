/*
 * Holds compile-time constants for the sys.all_objects view: bracketed full name, schema, name, a
 * negative ID, a type code, four flags and the position of each of its twelve columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysAllObjectsTraits
    {
        /// <summary>
        /// This value is kept in step with SCHEMA and NAME by hand, as "[" + "sys" + "].[" +
        /// "all_objects" + "]".
        /// </summary>
        public const string FULL_NAME = "[sys].[all_objects]";

        public const int ID = -101;

        public const string SCHEMA = "sys";

        public const string NAME = "all_objects";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Positions start at 1 and run to 12 without gaps. Because these are const values, callers
        /// compile them into their own code, so a change here takes effect only after those callers
        /// are rebuilt.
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
    }
}

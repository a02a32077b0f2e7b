namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// Describes sys.check_constraints with constants for its quoted and split names, object id,
    /// view type code and nineteen column ordinals. Ordinals are 1-based and contiguous, with
    /// object metadata at 1 to 12 and constraint-specific columns at 13 to 19.
    /// </summary>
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
        /// NAME is column 1 here, unlike views such as sys.columns where OBJECT_ID comes first.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int OBJECT_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        public const int SCHEMA_ID_COLUMN_ID = 4;
        public const int PARENT_OBJECT_ID_COLUMN_ID = 5;
        /// <summary>
        /// TYPE_COLUMN_ID numbers the view's type column. It is not the TYPE constant, which
        /// describes the view itself.
        /// </summary>
        public const int TYPE_COLUMN_ID = 6;
        public const int TYPE_DESC_COLUMN_ID = 7;
        public const int CREATE_DATE_COLUMN_ID = 8;
        public const int MODIFY_DATE_COLUMN_ID = 9;
        public const int IS_MS_SHIPPED_COLUMN_ID = 10;
        public const int IS_PUBLISHED_COLUMN_ID = 11;
        public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
        public const int IS_DISABLED_COLUMN_ID = 13;
        public const int IS_NOT_FOR_REPLICATION_COLUMN_ID = 14;
        public const int IS_NOT_TRUSTED_COLUMN_ID = 15;
        /// <summary>
        /// The doubled suffix is intended: the view has a column named parent_column_id, and this
        /// constant is its ordinal, 16.
        /// </summary>
        public const int PARENT_COLUMN_ID_COLUMN_ID = 16;
        public const int DEFINITION_COLUMN_ID = 17;
        public const int USES_DATABASE_COLLATION_COLUMN_ID = 18;
        /// <summary>
        /// IS_SYSTEM_NAMED is the last column, at 19.
        /// </summary>
        public const int IS_SYSTEM_NAMED_COLUMN_ID = 19;
    }
}

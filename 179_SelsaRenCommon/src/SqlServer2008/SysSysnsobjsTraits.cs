/*
 * Provides constant metadata for the system table [sys].[sysnsobjs]: bracketed full name, id 44,
 * schema, name, type S and four true kind flags, followed by ordinals for its eight columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    #region System.Object Name Constants
    public static partial class SysSysnsobjsTraits
    {
        public const string FULL_NAME = "[sys].[sysnsobjs]";
        public const int ID = 44;

        public const string SCHEMA = "sys";
        public const string NAME = "sysnsobjs";

        public const string TYPE = "S";

        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
    }
    #endregion

    #region Object Column Index Constants
    public static partial class SysSysnsobjsTraits
    {
        public const int CLASS_COLUMN_ID = 1;
        /// <summary>
        /// This is the ordinal of the table's ID column, 2, and is separate from the class-level ID
        /// constant, which identifies the table itself.
        /// </summary>
        public const int ID_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int NSID_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        public const int INTPROP_COLUMN_ID = 6;
        public const int CREATED_COLUMN_ID = 7;
        public const int MODIFIED_COLUMN_ID = 8;
    }
    #endregion

} // SelsaRen.Common.SqlServer2008

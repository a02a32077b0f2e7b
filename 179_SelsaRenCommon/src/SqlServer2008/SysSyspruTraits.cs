/*
 * Supplies constants for the system table [sys].[syspru]: quoted full name, id, schema, name, type
 * S and four true kind flags, followed by ordinals 1 to 5 for its columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    #region System.Object Name Constants
    public static partial class SysSyspruTraits
    {
        public const string FULL_NAME = "[sys].[syspru]";
        public const int ID = 21;

        public const string SCHEMA = "sys";
        public const string NAME = "syspru";

        public const string TYPE = "S";

        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
    }
    #endregion

    #region Object Column Index Constants
    public static partial class SysSyspruTraits
    {
        /// <summary>
        /// BRICKID comes first at 1 and STATUS last at 5, with no gaps between them.
        /// </summary>
        public const int BRICKID_COLUMN_ID = 1;
        public const int DBID_COLUMN_ID = 2;
        public const int PRUID_COLUMN_ID = 3;
        public const int FRAGID_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
    }
    #endregion

} // SelsaRen.Common.SqlServer2008

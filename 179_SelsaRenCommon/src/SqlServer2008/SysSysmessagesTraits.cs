/*
 * Describes the view [sys].[sysmessages] with constants: its quoted full name, id, schema and
 * name, type code V with all four kind flags false, and 1-based ordinals for its five columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    #region System.Object Name Constants
    public static partial class SysSysmessagesTraits
    {
        public const string FULL_NAME = "[sys].[sysmessages]";
        public const int ID = -206;

        public const string SCHEMA = "sys";
        public const string NAME = "sysmessages";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
    }
    #endregion

    #region Object Column Index Constants
    public static partial class SysSysmessagesTraits
    {
        /// <summary>
        /// Ordinals 1 to 5 follow the column order and end with MSGLANGID.
        /// </summary>
        public const int ERROR_COLUMN_ID = 1;
        public const int SEVERITY_COLUMN_ID = 2;
        public const int DLEVEL_COLUMN_ID = 3;
        public const int DESCRIPTION_COLUMN_ID = 4;
        public const int MSGLANGID_COLUMN_ID = 5;
    }
    #endregion

} // SelsaRen.Common.SqlServer2008

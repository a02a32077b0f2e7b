/*
 * Defines constants for the system table [sys].[sysrowsetrefs], typed S with every kind flag true,
 * plus 1-based ordinals for its six columns, merged from two partial declarations of one static
 * class.
 */
namespace SelsaRen.Common.SqlServer2008
{
    #region System.Object Name Constants
    public static partial class SysSysrowsetrefsTraits
    {
        public const string FULL_NAME = "[sys].[sysrowsetrefs]";
        public const int ID = 65;

        public const string SCHEMA = "sys";
        public const string NAME = "sysrowsetrefs";

        public const string TYPE = "S";

        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
    }
    #endregion

    #region Object Column Index Constants
    public static partial class SysSysrowsetrefsTraits
    {
        public const int CLASS_COLUMN_ID = 1;
        public const int OBJID_COLUMN_ID = 2;
        public const int INDEXID_COLUMN_ID = 3;
        /// <summary>
        /// ROWSETNUM at 4 and ROWSETID at 5 are separate columns with consecutive ordinals.
        /// </summary>
        public const int ROWSETNUM_COLUMN_ID = 4;
        public const int ROWSETID_COLUMN_ID = 5;
        public const int STATUS_COLUMN_ID = 6;
    }
    #endregion

} // SelsaRen.Common.SqlServer2008

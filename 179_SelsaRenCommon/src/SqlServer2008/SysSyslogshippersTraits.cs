/*
 * Defines constants for the system table [sys].[syslogshippers] in two partial declarations of one
 * static class: first the naming and classification values, then 1-based ordinals for its 11
 * columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    #region System.Object Name Constants
    public static partial class SysSyslogshippersTraits
    {
        public const string FULL_NAME = "[sys].[syslogshippers]";
        public const int ID = 39;

        public const string SCHEMA = "sys";
        public const string NAME = "syslogshippers";

        /// <summary>
        /// S is the SQL Server object type code for a system table, and every IS_ flag here is
        /// true, unlike V-typed classes such as SysSyslockinfoTraits.
        /// </summary>
        public const string TYPE = "S";

        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
    }
    #endregion

    #region Object Column Index Constants
    public static partial class SysSyslogshippersTraits
    {
        /// <summary>
        /// Ordinals run from 1 to 11 with no gaps.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int PSRV_COLUMN_ID = 2;
        public const int SSRV_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        public const int ROLESEQUENCE_COLUMN_ID = 5;
        public const int SAFETY_COLUMN_ID = 6;
        public const int SAFETYSEQUENCE_COLUMN_ID = 7;
        public const int LOGSHIPPINGID_COLUMN_ID = 8;
        public const int FAMILYID_COLUMN_ID = 9;
        public const int STATUSSEQUENCE_COLUMN_ID = 10;
        public const int WITNESSSEQUENCE_COLUMN_ID = 11;
    }
    #endregion

} // SelsaRen.Common.SqlServer2008

/*
 * Supplies constants for the system table [sys].[sysmultiobjrefs], typed S with every kind flag
 * true, together with 1-based ordinals for its six columns, all in one static class assembled from
 * two partial declarations.
 */
namespace SelsaRen.Common.SqlServer2008
{
    #region System.Object Name Constants
    public static partial class SysSysmultiobjrefsTraits
    {
        public const string FULL_NAME = "[sys].[sysmultiobjrefs]";
        public const int ID = 75;

        public const string SCHEMA = "sys";
        public const string NAME = "sysmultiobjrefs";

        public const string TYPE = "S";

        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
    }
    #endregion

    #region Object Column Index Constants
    public static partial class SysSysmultiobjrefsTraits
    {
        public const int CLASS_COLUMN_ID = 1;
        public const int DEPID_COLUMN_ID = 2;
        public const int DEPSUBID_COLUMN_ID = 3;
        /// <summary>
        /// The DEP and INDEP pairs sit at 2–3 and 4–5, and each id is followed directly by its
        /// sub-id ordinal.
        /// </summary>
        public const int INDEPID_COLUMN_ID = 4;
        public const int INDEPSUBID_COLUMN_ID = 5;
        public const int STATUS_COLUMN_ID = 6;
    }
    #endregion

} // SelsaRen.Common.SqlServer2008

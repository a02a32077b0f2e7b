/*
 * Constants for [sys].[sysmultiobjrefs]: object ID 75, type code "S" with all four flags true, and
 * six column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysSysmultiobjrefsTraits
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
        /// <summary>
        /// Ordinals run from 1 to 6. DEPID through INDEPSUBID sit at 2 to 5, the same positions
        /// that [sys].[sysmultiobjvalues] uses.
        /// </summary>
        public const int CLASS_COLUMN_ID = 1;
        public const int DEPID_COLUMN_ID = 2;
        public const int DEPSUBID_COLUMN_ID = 3;
        public const int INDEPID_COLUMN_ID = 4;
        public const int INDEPSUBID_COLUMN_ID = 5;
        public const int STATUS_COLUMN_ID = 6;
    }
}

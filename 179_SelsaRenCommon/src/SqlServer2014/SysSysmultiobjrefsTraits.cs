/*
 * Compile-time constants describing the system table [sys].[sysmultiobjrefs]: its identity, type
 * code and flags, and the IDs of its six columns, all inlined into any calling code that uses
 * them.
 */
namespace SelsaRen.Common.SqlServer2014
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
        /// Column IDs run 1 to 6 with no gaps.
        /// </summary>
        public const int CLASS_COLUMN_ID = 1;
        public const int DEPID_COLUMN_ID = 2;
        public const int DEPSUBID_COLUMN_ID = 3;
        public const int INDEPID_COLUMN_ID = 4;
        public const int INDEPSUBID_COLUMN_ID = 5;
        public const int STATUS_COLUMN_ID = 6;
    }
}

/*
 * Fixed metadata for [sys].[sysallocunits]: its quoted full name and parts, object type code "S",
 * four table-kind flags, and eleven one-based column ordinals.
 */
namespace SelsaRen.Common.SqlServer2014
{
    #region Usings


    #endregion
    public static class SysSysallocunitsTraits
    {
        public const string FULL_NAME = "[sys].[sysallocunits]";
		public const int ID = 7;
		public const string SCHEMA = "sys";
		public const string NAME = "sysallocunits";
		/// <summary>
		/// TYPE is "S", ID is positive and all four IS_ flags are true. View classes such as
		/// SysStatsTraits instead pair "V" with a negative ID and all-false flags.
		/// </summary>
		public const string TYPE = "S";

		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

        public const int AUID_COLUMN_ID = 1;
        public const int TYPE_COLUMN_ID = 2;
        public const int OWNERID_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        public const int FGID_COLUMN_ID = 5;
        public const int PGFIRST_COLUMN_ID = 6;
        public const int PGROOT_COLUMN_ID = 7;
        public const int PGFIRSTIAM_COLUMN_ID = 8;
        public const int PCUSED_COLUMN_ID = 9;
        public const int PCDATA_COLUMN_ID = 10;
        public const int PCRESERVED_COLUMN_ID = 11;
    }
}

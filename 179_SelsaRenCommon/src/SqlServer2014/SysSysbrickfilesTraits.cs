/*
 * Fixed metadata for [sys].[sysbrickfiles]: a bracket-quoted full name made of SCHEMA and NAME,
 * object type code "S" with positive ID 22, four table-kind flags all true, and thirty-three
 * one-based column ordinals. Every value is a const, so callers embed it at build time.
 */
namespace SelsaRen.Common.SqlServer2014
{
    #region Usings


    #endregion
    public static class SysSysbrickfilesTraits
    {
        public const string FULL_NAME = "[sys].[sysbrickfiles]";
		public const int ID = 22;
		public const string SCHEMA = "sys";
		public const string NAME = "sysbrickfiles";
		public const string TYPE = "S";

		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// The ordinals run from 1 to 33 without gaps, so a row array holding all of them needs 33
        /// slots. Each zero-based index is the ordinal minus one, for example DBID at 2 goes to
        /// index 1.
        /// </summary>
        public const int BRICKID_COLUMN_ID = 1;
        public const int DBID_COLUMN_ID = 2;
        public const int PRUID_COLUMN_ID = 3;
        public const int FILEID_COLUMN_ID = 4;
        public const int GRPID_COLUMN_ID = 5;
        public const int STATUS_COLUMN_ID = 6;
        public const int FILETYPE_COLUMN_ID = 7;
        public const int FILESTATE_COLUMN_ID = 8;
        public const int SIZE_COLUMN_ID = 9;
        public const int MAXSIZE_COLUMN_ID = 10;
        public const int GROWTH_COLUMN_ID = 11;
        public const int LNAME_COLUMN_ID = 12;
        public const int PNAME_COLUMN_ID = 13;
        /// <summary>
        /// Names ending in LSN run from CREATELSN at 14 to REDOTARGETLSN at 29, with FORKLSN at 31.
        /// FILEGUID, INTERNALSTATUS, DIFFBASEGUID and DIFFBASETIME are interleaved among them.
        /// </summary>
        public const int CREATELSN_COLUMN_ID = 14;
        public const int DROPLSN_COLUMN_ID = 15;
        public const int FILEGUID_COLUMN_ID = 16;
        public const int INTERNALSTATUS_COLUMN_ID = 17;
        public const int READONLYLSN_COLUMN_ID = 18;
        public const int READWRITELSN_COLUMN_ID = 19;
        public const int READONLYBASELSN_COLUMN_ID = 20;
        public const int FIRSTUPDATELSN_COLUMN_ID = 21;
        public const int LASTUPDATELSN_COLUMN_ID = 22;
        public const int BACKUPLSN_COLUMN_ID = 23;
        public const int DIFFBASELSN_COLUMN_ID = 24;
        public const int DIFFBASEGUID_COLUMN_ID = 25;
        public const int DIFFBASETIME_COLUMN_ID = 26;
        public const int DIFFBASESECLSN_COLUMN_ID = 27;
        public const int REDOSTARTLSN_COLUMN_ID = 28;
        public const int REDOTARGETLSN_COLUMN_ID = 29;
        public const int FORKGUID_COLUMN_ID = 30;
        public const int FORKLSN_COLUMN_ID = 31;
        public const int FORKVC_COLUMN_ID = 32;
        public const int REDOSTARTFORKGUID_COLUMN_ID = 33;
    }
}

/*
 * Constants for [sys].[sysprufiles]: object ID 24, type code "S" with all four flags true, and
 * ordinals for its 31 columns, 1 to 31 in declaration order. As const fields, the values are
 * compiled into each caller, so a renumbered column takes effect there only after a rebuild.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysSysprufilesTraits
    {
        public const string FULL_NAME = "[sys].[sysprufiles]";
        public const int ID = 24;
        public const string SCHEMA = "sys";
        public const string NAME = "sysprufiles";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// DBFRAGID at 1 through GROWTH at 9 come first, before LNAME and PNAME at 10 and 11.
        /// </summary>
        public const int DBFRAGID_COLUMN_ID = 1;
        public const int FILEID_COLUMN_ID = 2;
        public const int GRPID_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        public const int FILETYPE_COLUMN_ID = 5;
        public const int FILESTATE_COLUMN_ID = 6;
        public const int SIZE_COLUMN_ID = 7;
        public const int MAXSIZE_COLUMN_ID = 8;
        public const int GROWTH_COLUMN_ID = 9;
        public const int LNAME_COLUMN_ID = 10;
        public const int PNAME_COLUMN_ID = 11;
        /// <summary>
        /// From CREATELSN at 12 to REDOSTARTFORKGUID at 31, most names end in LSN, GUID or TIME.
        /// INTERNALSTATUS at 15 and FORKVC at 30 are the exceptions.
        /// </summary>
        public const int CREATELSN_COLUMN_ID = 12;
        public const int DROPLSN_COLUMN_ID = 13;
        public const int FILEGUID_COLUMN_ID = 14;
        public const int INTERNALSTATUS_COLUMN_ID = 15;
        public const int READONLYLSN_COLUMN_ID = 16;
        public const int READWRITELSN_COLUMN_ID = 17;
        public const int READONLYBASELSN_COLUMN_ID = 18;
        public const int FIRSTUPDATELSN_COLUMN_ID = 19;
        public const int LASTUPDATELSN_COLUMN_ID = 20;
        public const int BACKUPLSN_COLUMN_ID = 21;
        /// <summary>
        /// The four DIFFBASE columns sit together at 22 to 25.
        /// </summary>
        public const int DIFFBASELSN_COLUMN_ID = 22;
        public const int DIFFBASEGUID_COLUMN_ID = 23;
        public const int DIFFBASETIME_COLUMN_ID = 24;
        public const int DIFFBASESECLSN_COLUMN_ID = 25;
        public const int REDOSTARTLSN_COLUMN_ID = 26;
        public const int REDOTARGETLSN_COLUMN_ID = 27;
        public const int FORKGUID_COLUMN_ID = 28;
        public const int FORKLSN_COLUMN_ID = 29;
        public const int FORKVC_COLUMN_ID = 30;
        public const int REDOSTARTFORKGUID_COLUMN_ID = 31;
    }
}

/*
 * Constants for the system table [sys].[sysprufiles], object ID 24, type "S" with all four flags
 * true, with IDs for 31 columns. The IDs run 1 to 31 in order, so REDOSTARTFORKGUID_COLUMN_ID is
 * both the last ID and the number of columns listed. Because the values are const, a change here
 * shows up in other assemblies only after they are recompiled.
 */
namespace SelsaRen.Common.SqlServer2014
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
        /// DBFRAGID leads at 1, as it does in SysSysphfgTraits; the shared name has the same ID in
        /// both classes.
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
        public const int DIFFBASELSN_COLUMN_ID = 22;
        /// <summary>
        /// DIFFBASEGUID, DIFFBASETIME and DIFFBASESECLSN follow DIFFBASELSN at 23 to 25, which
        /// keeps the DIFFBASE group contiguous from 22.
        /// </summary>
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

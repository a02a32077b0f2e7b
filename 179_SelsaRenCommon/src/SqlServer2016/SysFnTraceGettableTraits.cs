/*
 * Describes one SQL Server system object: its bracketed full name and the schema and name it is
 * built from, an ID, a type code, four flags that are all false, and sixty-six column positions
 * numbered 1 through 66 with no gaps or repeats.
 */
using SelsaRen.Common.SqlServer2016;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// A static class with only const members. Nothing is instantiated or computed at run time, and
    /// every value is copied into callers when they compile.
    /// </summary>
    public static class SysFnTraceGettableTraits
    {
#region ENUMS

#endregion

#region CONSTANTS
        /// <summary>
        /// Equals "[" + SCHEMA + "].[" + NAME + "]", so change all three together.
        /// </summary>
        public const string FULL_NAME = "[sys].[fn_trace_gettable]";
        public const int ID = -718311503;

        public const string SCHEMA = "sys";
        public const string NAME = "fn_trace_gettable";
        /// <summary>
        /// "IF" is SQL Server's object type code for an inline table-valued function.
        /// </summary>
        public const string TYPE = "IF";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Positions are one-based, so a zero-based ordinal is one less. For example, LINENUMBER at
        /// 5 is index 4.
        /// </summary>
        public const int TEXTDATA_COLUMN_ID = 1;
        public const int BINARYDATA_COLUMN_ID = 2;
        public const int DATABASEID_COLUMN_ID = 3;
        public const int TRANSACTIONID_COLUMN_ID = 4;
        public const int LINENUMBER_COLUMN_ID = 5;
        public const int NTUSERNAME_COLUMN_ID = 6;
        public const int NTDOMAINNAME_COLUMN_ID = 7;
        public const int HOSTNAME_COLUMN_ID = 8;
        public const int CLIENTPROCESSID_COLUMN_ID = 9;
        public const int APPLICATIONNAME_COLUMN_ID = 10;
        public const int LOGINNAME_COLUMN_ID = 11;
        public const int SPID_COLUMN_ID = 12;
        public const int DURATION_COLUMN_ID = 13;
        public const int STARTTIME_COLUMN_ID = 14;
        public const int ENDTIME_COLUMN_ID = 15;
        public const int READS_COLUMN_ID = 16;
        public const int WRITES_COLUMN_ID = 17;
        public const int CPU_COLUMN_ID = 18;
        public const int PERMISSIONS_COLUMN_ID = 19;
        public const int SEVERITY_COLUMN_ID = 20;
        public const int EVENTSUBCLASS_COLUMN_ID = 21;
        /// <summary>
        /// OBJECTID at 22 and OBJECTID2 at 56 are separate positions, as are INTEGERDATA at 25 and
        /// INTEGERDATA2 at 55. A numeric suffix does not place a constant next to its base name.
        /// </summary>
        public const int OBJECTID_COLUMN_ID = 22;
        public const int SUCCESS_COLUMN_ID = 23;
        public const int INDEXID_COLUMN_ID = 24;
        public const int INTEGERDATA_COLUMN_ID = 25;
        public const int SERVERNAME_COLUMN_ID = 26;
        public const int EVENTCLASS_COLUMN_ID = 27;
        public const int OBJECTTYPE_COLUMN_ID = 28;
        public const int NESTLEVEL_COLUMN_ID = 29;
        public const int STATE_COLUMN_ID = 30;
        public const int ERROR_COLUMN_ID = 31;
        public const int MODE_COLUMN_ID = 32;
        public const int HANDLE_COLUMN_ID = 33;
        public const int OBJECTNAME_COLUMN_ID = 34;
        public const int DATABASENAME_COLUMN_ID = 35;
        public const int FILENAME_COLUMN_ID = 36;
        public const int OWNERNAME_COLUMN_ID = 37;
        public const int ROLENAME_COLUMN_ID = 38;
        public const int TARGETUSERNAME_COLUMN_ID = 39;
        public const int DBUSERNAME_COLUMN_ID = 40;
        public const int LOGINSID_COLUMN_ID = 41;
        public const int TARGETLOGINNAME_COLUMN_ID = 42;
        public const int TARGETLOGINSID_COLUMN_ID = 43;
        public const int COLUMNPERMISSIONS_COLUMN_ID = 44;
        public const int LINKEDSERVERNAME_COLUMN_ID = 45;
        public const int PROVIDERNAME_COLUMN_ID = 46;
        public const int METHODNAME_COLUMN_ID = 47;
        public const int ROWCOUNTS_COLUMN_ID = 48;
        public const int REQUESTID_COLUMN_ID = 49;
        public const int XACTSEQUENCE_COLUMN_ID = 50;
        public const int EVENTSEQUENCE_COLUMN_ID = 51;
        /// <summary>
        /// BIGINTDATA1 and BIGINTDATA2 are the only numbered pair that sits side by side, at 52 and
        /// 53.
        /// </summary>
        public const int BIGINTDATA1_COLUMN_ID = 52;
        public const int BIGINTDATA2_COLUMN_ID = 53;
        public const int GUID_COLUMN_ID = 54;
        public const int INTEGERDATA2_COLUMN_ID = 55;
        public const int OBJECTID2_COLUMN_ID = 56;
        /// <summary>
        /// TYPE_COLUMN_ID is position 57 and has no link to the TYPE constant above.
        /// </summary>
        public const int TYPE_COLUMN_ID = 57;
        public const int OWNERID_COLUMN_ID = 58;
        public const int PARENTNAME_COLUMN_ID = 59;
        public const int ISSYSTEM_COLUMN_ID = 60;
        public const int OFFSET_COLUMN_ID = 61;
        public const int SOURCEDATABASEID_COLUMN_ID = 62;
        public const int SQLHANDLE_COLUMN_ID = 63;
        public const int SESSIONLOGINNAME_COLUMN_ID = 64;
        public const int PLANHANDLE_COLUMN_ID = 65;
        /// <summary>
        /// GROUPID at 66 is the highest position and equals the column count, since the numbering
        /// is contiguous.
        /// </summary>
        public const int GROUPID_COLUMN_ID = 66;
#endregion
    }
}

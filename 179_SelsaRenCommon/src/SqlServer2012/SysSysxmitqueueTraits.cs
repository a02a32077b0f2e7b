/*
 * Describes the system base table sys.sysxmitqueue as constants: its bracketed name, object id 68,
 * type code "S" with all four IS_ flags true, and ids for its twenty-one columns.
 */
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysxmitqueueTraits
    {
        public const string FULL_NAME = "[sys].[sysxmitqueue]";
        public const int ID = 68;
        public const string SCHEMA = "sys";
        public const string NAME = "sysxmitqueue";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// Column ids run 1 to 21 without gaps, with DLGID first and MSGREF last.
        /// </summary>
        public const int DLGID_COLUMN_ID = 1;
        public const int FINITIATOR_COLUMN_ID = 2;
        public const int TOSVC_COLUMN_ID = 3;
        public const int TOBRKRINST_COLUMN_ID = 4;
        public const int FROMSVC_COLUMN_ID = 5;
        public const int FROMBRKRINST_COLUMN_ID = 6;
        public const int SVCCONTR_COLUMN_ID = 7;
        public const int MSGSEQNUM_COLUMN_ID = 8;
        public const int MSGTYPE_COLUMN_ID = 9;
        public const int UNACKMFN_COLUMN_ID = 10;
        public const int STATUS_COLUMN_ID = 11;
        public const int ENQTIME_COLUMN_ID = 12;
        public const int RSNDTIME_COLUMN_ID = 13;
        public const int DLGERR_COLUMN_ID = 14;
        public const int MSGID_COLUMN_ID = 15;
        public const int HDRPARTLEN_COLUMN_ID = 16;
        public const int HDRSECLEN_COLUMN_ID = 17;
        public const int MSGENC_COLUMN_ID = 18;
        public const int MSGBODYLEN_COLUMN_ID = 19;
        /// <summary>
        /// MSGBODY is 20 and MSGREF is 21 here, while SysSysxmitbodyTraits puts MSGREF at 1 and
        /// MSGBODY at 3.
        /// </summary>
        public const int MSGBODY_COLUMN_ID = 20;
        public const int MSGREF_COLUMN_ID = 21;
    }
}

/*
 * Describes [sys].[sysxmitqueue] at compile time: its identity strings, the ID 68, type code "S"
 * with all four flags set, and 1-based ordinals for twenty-one columns in declaration order.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysSysxmitqueueTraits
    {
        public const string FULL_NAME = "[sys].[sysxmitqueue]";
        /// <summary>
        /// These are C# const fields, so their values are copied into any assembly that reads them
        /// when that assembly is compiled. Changing ID or an ordinal here means those assemblies
        /// must be rebuilt.
        /// </summary>
        public const Int32 ID = 68;
        public const string SCHEMA = "sys";
        public const string NAME = "sysxmitqueue";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// Ordinals run from 1 to 21 with no gaps. A zero-based position is the ordinal minus one,
        /// so MSGREF at 21 sits at index 20.
        /// </summary>
        public const Int32 DLGID_COLUMN_ID = 1;
        public const Int32 FINITIATOR_COLUMN_ID = 2;
        public const Int32 TOSVC_COLUMN_ID = 3;
        public const Int32 TOBRKRINST_COLUMN_ID = 4;
        public const Int32 FROMSVC_COLUMN_ID = 5;
        public const Int32 FROMBRKRINST_COLUMN_ID = 6;
        public const Int32 SVCCONTR_COLUMN_ID = 7;
        public const Int32 MSGSEQNUM_COLUMN_ID = 8;
        public const Int32 MSGTYPE_COLUMN_ID = 9;
        public const Int32 UNACKMFN_COLUMN_ID = 10;
        public const Int32 STATUS_COLUMN_ID = 11;
        public const Int32 ENQTIME_COLUMN_ID = 12;
        public const Int32 RSNDTIME_COLUMN_ID = 13;
        public const Int32 DLGERR_COLUMN_ID = 14;
        public const Int32 MSGID_COLUMN_ID = 15;
        public const Int32 HDRPARTLEN_COLUMN_ID = 16;
        public const Int32 HDRSECLEN_COLUMN_ID = 17;
        public const Int32 MSGENC_COLUMN_ID = 18;
        public const Int32 MSGBODYLEN_COLUMN_ID = 19;
        public const Int32 MSGBODY_COLUMN_ID = 20;
        public const Int32 MSGREF_COLUMN_ID = 21;
    }
}

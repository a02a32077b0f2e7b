namespace SelsaRen.Common.SqlServer2005
{
    /// <summary>
    /// [sys].[sysxmitqueue]
    /// </summary>
	
    public static class SysSysxmitqueueTraits
    {
        #region Declarations

        /// <summary>
        /// [sys].[sysxmitqueue]
        /// </summary>
        public const string FULL_NAME = "[sys].[sysxmitqueue]";

        /// <summary>
        /// 68
        /// </summary>
        public const int ID = 68;

        /// <summary>
        /// sys
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// sysxmitqueue
        /// </summary>
        public const string NAME = "sysxmitqueue";

        /// <summary>
        /// S
        /// </summary>
        public const string TYPE = "S";

        /// <summary>
        /// true
        /// </summary>
        public const bool IS_SYSTEM_TABLE = true;

        /// <summary>
        /// true
        /// </summary>
        public const bool IS_TABLE = true;

        /// <summary>
        /// true
        /// </summary>
        public const bool IS_FAKE_TABLE = true;

        /// <summary>
        /// true
        /// </summary>
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// 1
        /// </summary>
        public const int DLGID_COLUMN_ID = 1;

        /// <summary>
        /// 2
        /// </summary>
        public const int FINITIATOR_COLUMN_ID = 2;

        /// <summary>
        /// 3
        /// </summary>
        public const int TOSVC_COLUMN_ID = 3;

        /// <summary>
        /// 4
        /// </summary>
        public const int TOBRKRINST_COLUMN_ID = 4;

        /// <summary>
        /// 5
        /// </summary>
        public const int FROMSVC_COLUMN_ID = 5;

        /// <summary>
        /// 6
        /// </summary>
        public const int FROMBRKRINST_COLUMN_ID = 6;

        /// <summary>
        /// 7
        /// </summary>
        public const int SVCCONTR_COLUMN_ID = 7;

        /// <summary>
        /// 8
        /// </summary>
        public const int MSGSEQNUM_COLUMN_ID = 8;

        /// <summary>
        /// 9
        /// </summary>
        public const int MSGTYPE_COLUMN_ID = 9;

        /// <summary>
        /// 10
        /// </summary>
        public const int UNACKMFN_COLUMN_ID = 10;

        /// <summary>
        /// 11
        /// </summary>
        public const int STATUS_COLUMN_ID = 11;

        /// <summary>
        /// 12
        /// </summary>
        public const int ENQTIME_COLUMN_ID = 12;

        /// <summary>
        /// 13
        /// </summary>
        public const int RSNDTIME_COLUMN_ID = 13;

        /// <summary>
        /// 14
        /// </summary>
        public const int DLGERR_COLUMN_ID = 14;

        /// <summary>
        /// 15
        /// </summary>
        public const int MSGID_COLUMN_ID = 15;

        /// <summary>
        /// 16
        /// </summary>
        public const int HDRPARTLEN_COLUMN_ID = 16;

        /// <summary>
        /// 17
        /// </summary>
        public const int HDRSECLEN_COLUMN_ID = 17;

        /// <summary>
        /// 18
        /// </summary>
        public const int MSGENC_COLUMN_ID = 18;

        /// <summary>
        /// 19
        /// </summary>
        public const int MSGBODYLEN_COLUMN_ID = 19;

        /// <summary>
        /// 20
        /// </summary>
        public const int MSGBODY_COLUMN_ID = 20;

        #endregion
    }
}

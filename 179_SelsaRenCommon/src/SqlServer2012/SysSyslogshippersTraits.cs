/*
 * Holds constant metadata for one "S"-typed catalog object: its bracketed name, ID 0x27 (decimal
 * 39), all four flags true, and eleven column ordinals from 1 to 11.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSyslogshippersTraits
    {
        public const string FULL_NAME = "[sys].[syslogshippers]";
        public const int ID = 0x27;
        public const string SCHEMA = "sys";
        public const string NAME = "syslogshippers";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int NAME_COLUMN_ID = 1;
        public const int PSRV_COLUMN_ID = 2;
        public const int SSRV_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        public const int ROLESEQUENCE_COLUMN_ID = 5;
        public const int SAFETY_COLUMN_ID = 6;
        public const int SAFETYSEQUENCE_COLUMN_ID = 7;
        /// <summary>
        /// 0x8 is plain 8, so despite the hex spelling this continues the run after SAFETYSEQUENCE
        /// at 7.
        /// </summary>
        public const int LOGSHIPPINGID_COLUMN_ID = 0x8;
        public const int FAMILYID_COLUMN_ID = 9;
        public const int STATUSSEQUENCE_COLUMN_ID = 10;
        /// <summary>
        /// WITNESSSEQUENCE at 11 closes the sequence.
        /// </summary>
        public const int WITNESSSEQUENCE_COLUMN_ID = 11;
    }
}

/*
 * Constants for [sys].[sysreferences], a type "V" object with ID -138 and all four flags false,
 * and IDs for 41 columns. After nine leading columns, FKEY1 to FKEY16 take IDs 10 to 25 and RKEY1
 * to RKEY16 take IDs 26 to 41, so the nth column of each group follows a fixed formula. Every
 * value is const, so each caller holds its own copy from compile time.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysSysreferencesTraits
    {
        public const string FULL_NAME = "[sys].[sysreferences]";
        public const int ID = -138;
        public const string SCHEMA = "sys";
        public const string NAME = "sysreferences";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Nine columns, IDs 1 to 9, come before the numbered key groups.
        /// </summary>
        public const int CONSTID_COLUMN_ID = 1;
        public const int FKEYID_COLUMN_ID = 2;
        public const int RKEYID_COLUMN_ID = 3;
        public const int RKEYINDID_COLUMN_ID = 4;
        public const int KEYCNT_COLUMN_ID = 5;
        public const int FORKEYS_COLUMN_ID = 6;
        public const int REFKEYS_COLUMN_ID = 7;
        public const int FKEYDBID_COLUMN_ID = 8;
        public const int RKEYDBID_COLUMN_ID = 9;
        /// <summary>
        /// FKEYn has column ID 9 + n: FKEY1 is 10 and FKEY16 is 25.
        /// </summary>
        public const int FKEY1_COLUMN_ID = 10;
        public const int FKEY2_COLUMN_ID = 11;
        public const int FKEY3_COLUMN_ID = 12;
        public const int FKEY4_COLUMN_ID = 13;
        public const int FKEY5_COLUMN_ID = 14;
        public const int FKEY6_COLUMN_ID = 15;
        public const int FKEY7_COLUMN_ID = 16;
        public const int FKEY8_COLUMN_ID = 17;
        public const int FKEY9_COLUMN_ID = 18;
        public const int FKEY10_COLUMN_ID = 19;
        public const int FKEY11_COLUMN_ID = 20;
        public const int FKEY12_COLUMN_ID = 21;
        public const int FKEY13_COLUMN_ID = 22;
        public const int FKEY14_COLUMN_ID = 23;
        public const int FKEY15_COLUMN_ID = 24;
        public const int FKEY16_COLUMN_ID = 25;
        /// <summary>
        /// RKEYn has column ID 25 + n, so each RKEY sits 16 after the FKEY with the same number:
        /// FKEY3 is 12 and RKEY3 is 28.
        /// </summary>
        public const int RKEY1_COLUMN_ID = 26;
        public const int RKEY2_COLUMN_ID = 27;
        public const int RKEY3_COLUMN_ID = 28;
        public const int RKEY4_COLUMN_ID = 29;
        public const int RKEY5_COLUMN_ID = 30;
        public const int RKEY6_COLUMN_ID = 31;
        public const int RKEY7_COLUMN_ID = 32;
        public const int RKEY8_COLUMN_ID = 33;
        public const int RKEY9_COLUMN_ID = 34;
        public const int RKEY10_COLUMN_ID = 35;
        public const int RKEY11_COLUMN_ID = 36;
        public const int RKEY12_COLUMN_ID = 37;
        public const int RKEY13_COLUMN_ID = 38;
        public const int RKEY14_COLUMN_ID = 39;
        public const int RKEY15_COLUMN_ID = 40;
        public const int RKEY16_COLUMN_ID = 41;
    }
}

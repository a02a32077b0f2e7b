/*
 * Holds constant metadata for [sys].[dm_cdc_log_scan_sessions]: name parts, an object id, type
 * code V, four false kind flags and 21 column ordinals. Member names repeat across these traits
 * classes with different values, so an ordinal is valid only for the view its own class names.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Static with const members only; the name parts must change together so FULL_NAME stays the
    /// bracketed SCHEMA.NAME pair.
    /// </summary>
    public static class SysDmCdcLogScanSessionsTraits
    {
         /// <summary> Full View name. </summary>
        public const string FULL_NAME = "[sys].[dm_cdc_log_scan_sessions]";
         /// <summary> View id. </summary>
        public const int ID = -511861742;
         /// <summary> Schema name. </summary>
        public const string SCHEMA = @"sys";
         /// <summary> View name. </summary>
        public const string NAME = @"dm_cdc_log_scan_sessions";
         /// <summary> Type. </summary>
        public const string TYPE = "V";
         /// <summary> Is system view. </summary>
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
         /// <summary> Is fake view. </summary>
        public const bool IS_FAKE_TABLE = false;
         /// <summary> Is table function view. </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ordinals are consecutive from 1 to 21. START_LSN_COLUMN_ID is 7 here but 8 in
        /// SysDmCdcErrorsTraits, which shows why a column constant must come from the class for the
        /// view being read.
        /// </summary>
        public const int SESSION_ID_COLUMN_ID = 1;
        public const int START_TIME_COLUMN_ID = 2;
        public const int END_TIME_COLUMN_ID = 3;
        public const int DURATION_COLUMN_ID = 4;
        public const int SCAN_PHASE_COLUMN_ID = 5;
        public const int ERROR_COUNT_COLUMN_ID = 6;
        public const int START_LSN_COLUMN_ID = 7;
        public const int CURRENT_LSN_COLUMN_ID = 8;
        public const int END_LSN_COLUMN_ID = 9;
        public const int TRAN_COUNT_COLUMN_ID = 10;
        public const int LAST_COMMIT_LSN_COLUMN_ID = 11;
        public const int LAST_COMMIT_TIME_COLUMN_ID = 12;
        public const int LOG_RECORD_COUNT_COLUMN_ID = 13;
        public const int SCHEMA_CHANGE_COUNT_COLUMN_ID = 14;
        public const int COMMAND_COUNT_COLUMN_ID = 15;
        public const int FIRST_BEGIN_CDC_LSN_COLUMN_ID = 16;
        public const int LAST_COMMIT_CDC_LSN_COLUMN_ID = 17;
        public const int LAST_COMMIT_CDC_TIME_COLUMN_ID = 18;
        public const int LATENCY_COLUMN_ID = 19;
        public const int EMPTY_SCAN_COUNT_COLUMN_ID = 20;
        public const int FAILED_SESSIONS_COUNT_COLUMN_ID = 21;
    }
}

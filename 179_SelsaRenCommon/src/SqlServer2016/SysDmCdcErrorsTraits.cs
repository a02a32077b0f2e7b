using System;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant traits of the view [sys].[dm_cdc_errors].
    /// </summary>
    public static class SysDmCdcErrorsTraits
    {
         /// <summary> Full View name. </summary>
        public const string FULL_NAME = "[sys].[dm_cdc_errors]";
         /// <summary> View id. </summary>
        public const int ID = -425657552;
         /// <summary> Schema name. </summary>
        public const string SCHEMA = @"sys";
         /// <summary> View name. </summary>
        public const string NAME = @"dm_cdc_errors";
         /// <summary> Type. </summary>
        public const string TYPE = "V";
         /// <summary> Is system view. </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// Is plain table. This is false for a view.
        /// </summary>
        public const bool IS_TABLE = false;
         /// <summary> Is fake view. </summary>
        public const bool IS_FAKE_TABLE = false;
         /// <summary> Is table function view. </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column positions are 1-based and consecutive from 1 to 10. Each value matches the
        /// column's place in the result set, not its place in the alphabet.
        /// </summary>
        public const int SESSION_ID_COLUMN_ID = 1;
        public const int PHASE_NUMBER_COLUMN_ID = 2;
        public const int ENTRY_TIME_COLUMN_ID = 3;
        public const int ERROR_NUMBER_COLUMN_ID = 4;
        public const int ERROR_SEVERITY_COLUMN_ID = 5;
        public const int ERROR_STATE_COLUMN_ID = 6;
        public const int ERROR_MESSAGE_COLUMN_ID = 7;
        public const int START_LSN_COLUMN_ID = 8;
        public const int BEGIN_LSN_COLUMN_ID = 9;
        /// <summary>
        /// This is the last of the 10 columns.
        /// </summary>
        public const int SEQUENCE_VALUE_COLUMN_ID = 10;
    }
}

using System;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant traits of the view [sys].[dm_clr_tasks].
    /// </summary>
    public static class SysDmClrTasksTraits
    {
         /// <summary> Full View name. </summary>
        public const string FULL_NAME = "[sys].[dm_clr_tasks]";
         /// <summary> View id. </summary>
        public const int ID = -367613366;
         /// <summary> Schema name. </summary>
        public const string SCHEMA = @"sys";
         /// <summary> View name. </summary>
        public const string NAME = @"dm_clr_tasks";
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
        /// Column positions are 1-based and consecutive from 1 to 8. TYPE_COLUMN_ID is the position
        /// of the column named type and is separate from the TYPE constant above.
        /// </summary>
        public const int TASK_ADDRESS_COLUMN_ID = 1;
        public const int SOS_TASK_ADDRESS_COLUMN_ID = 2;
        public const int APPDOMAIN_ADDRESS_COLUMN_ID = 3;
        public const int STATE_COLUMN_ID = 4;
        public const int ABORT_STATE_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int AFFINITY_COUNT_COLUMN_ID = 7;
        public const int FORCED_YIELD_COUNT_COLUMN_ID = 8;
    }
}

using System;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant traits of the view [sys].[dm_clr_appdomains].
    /// </summary>
    public static class SysDmClrAppdomainsTraits
    {
         /// <summary> Full View name. </summary>
        public const string FULL_NAME = "[sys].[dm_clr_appdomains]";
         /// <summary> View id. </summary>
        public const int ID = -255517258;
         /// <summary> Schema name. </summary>
        public const string SCHEMA = @"sys";
         /// <summary> View name. </summary>
        public const string NAME = @"dm_clr_appdomains";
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
        /// Column positions are 1-based and consecutive from 1 to 15. APPDOMAIN_ADDRESS is 1 here
        /// but 2 in SysDmClrLoadedAssembliesTraits and 3 in SysDmClrTasksTraits, so never reuse a
        /// position across classes.
        /// </summary>
        public const int APPDOMAIN_ADDRESS_COLUMN_ID = 1;
        public const int APPDOMAIN_ID_COLUMN_ID = 2;
        public const int APPDOMAIN_NAME_COLUMN_ID = 3;
        public const int CREATION_TIME_COLUMN_ID = 4;
        public const int DB_ID_COLUMN_ID = 5;
        public const int USER_ID_COLUMN_ID = 6;
        public const int STATE_COLUMN_ID = 7;
        public const int STRONG_REFCOUNT_COLUMN_ID = 8;
        public const int WEAK_REFCOUNT_COLUMN_ID = 9;
        public const int COST_COLUMN_ID = 10;
        public const int VALUE_COLUMN_ID = 11;
        public const int COMPATIBILITY_LEVEL_COLUMN_ID = 12;
        public const int TOTAL_PROCESSOR_TIME_MS_COLUMN_ID = 13;
        public const int TOTAL_ALLOCATED_MEMORY_KB_COLUMN_ID = 14;
        public const int SURVIVED_MEMORY_KB_COLUMN_ID = 15;
    }
}

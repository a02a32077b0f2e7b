using System;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant traits of the view [sys].[dm_clr_properties].
    /// </summary>
    public static class SysDmClrPropertiesTraits
    {
         /// <summary> Full View name. </summary>
        public const string FULL_NAME = "[sys].[dm_clr_properties]";
         /// <summary> View id. </summary>
        public const int ID = -828746209;
         /// <summary> Schema name. </summary>
        public const string SCHEMA = @"sys";
         /// <summary> View name. </summary>
        public const string NAME = @"dm_clr_properties";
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
        /// There are two columns, at 1-based positions 1 and 2. NAME_COLUMN_ID is a column position
        /// and is separate from the NAME constant above.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int VALUE_COLUMN_ID = 2;
    }
}

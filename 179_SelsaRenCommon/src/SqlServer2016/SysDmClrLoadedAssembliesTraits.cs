using System;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant traits of the view [sys].[dm_clr_loaded_assemblies].
    /// </summary>
    public static class SysDmClrLoadedAssembliesTraits
    {
         /// <summary> Full View name. </summary>
        public const string FULL_NAME = "[sys].[dm_clr_loaded_assemblies]";
         /// <summary> View id. </summary>
        public const int ID = -4281319;
         /// <summary> Schema name. </summary>
        public const string SCHEMA = @"sys";
         /// <summary> View name. </summary>
        public const string NAME = @"dm_clr_loaded_assemblies";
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
        /// Column positions are 1-based and consecutive from 1 to 3. APPDOMAIN_ADDRESS at position
        /// 2 can be matched with the same-named column in SysDmClrAppdomainsTraits.
        /// </summary>
        public const int ASSEMBLY_ID_COLUMN_ID = 1;
        public const int APPDOMAIN_ADDRESS_COLUMN_ID = 2;
        public const int LOAD_TIME_COLUMN_ID = 3;
    }
}

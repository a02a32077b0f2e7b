/*
 * Holds, as constants, the metadata for the view [sys].[dm_db_script_level]: names, object id,
 * type code, kind flags and the 1-based positions of nine columns.
 */
using Model = SelsaRen.Common.SqlServer2012;
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmDbScriptLevelTraits
    {
        public const string FULL_NAME = "[sys].[dm_db_script_level]";
        public const int ID = -120687274;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_script_level";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// DATABASE_ID_COLUMN_ID is 1 here but has other values in sibling classes, so qualify it
        /// with this class name.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int SCRIPT_ID_COLUMN_ID = 2;
        public const int SCRIPT_NAME_COLUMN_ID = 3;
        public const int VERSION_COLUMN_ID = 4;
        public const int SCRIPT_LEVEL_COLUMN_ID = 5;
        /// <summary>
        /// The downgrade pair, positions 6 and 7, comes before the upgrade pair, 8 and 9.
        /// </summary>
        public const int DOWNGRADE_START_LEVEL_COLUMN_ID = 6;
        public const int DOWNGRADE_TARGET_LEVEL_COLUMN_ID = 7;
        public const int UPGRADE_START_LEVEL_COLUMN_ID = 8;
        public const int UPGRADE_TARGET_LEVEL_COLUMN_ID = 9;
    } // end of public class SysDmDbScriptLevelTraits 
} //end of SelsaRen.Common.SqlServer2012

/*
 * Names one SQL Server view and gives its ID, type code, four false flags and two column positions
 * from 1 to 2.
 */
using SelsaRen.Common.SqlServer2016;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysFulltextSemanticLanguagesTraits
    {
#region ENUMS

#endregion

#region CONSTANTS
        public const string FULL_NAME = "[sys].[fulltext_semantic_languages]";
        public const int ID = -62495753;

        public const string SCHEMA = "sys";
        public const string NAME = "fulltext_semantic_languages";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int LCID_COLUMN_ID = 1;
        /// <summary>
        /// Uses the same positions as SysFulltextLanguagesTraits: LCID at 1 and NAME at 2.
        /// </summary>
        public const int NAME_COLUMN_ID = 2;
#endregion
    }
}

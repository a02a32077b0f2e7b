/*
 * Names one SQL Server system object and gives its ID, its type code, four false flags and two
 * column positions, 1 and 2.
 */
using SelsaRen.Common.SqlServer2016;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysFnTranslatePermissionsTraits
    {
#region ENUMS

#endregion

#region CONSTANTS
        public const string FULL_NAME = "[sys].[fn_translate_permissions]";
        public const int ID = -795025293;

        public const string SCHEMA = "sys";
        public const string NAME = "fn_translate_permissions";
        public const string TYPE = "IF";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int PERMISSION_NAME_COLUMN_ID = 1;
        /// <summary>
        /// TYPE_COLUMN_ID is position 2 and is distinct from the TYPE constant, which holds "IF".
        /// </summary>
        public const int TYPE_COLUMN_ID = 2;
#endregion
    }
}

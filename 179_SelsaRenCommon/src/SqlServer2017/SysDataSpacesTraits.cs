/*
 * Constants describing [sys].[data_spaces]: its full and split name, identifier, view type code,
 * flags, and six column ordinals, with NAME at 1 and DATA_SPACE_ID at 2.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDataSpacesTraits
    {
        public const string FULL_NAME = "[sys].[data_spaces]";
        public const int ID = -436;
        public const string SCHEMA = "sys";
        public const string NAME = "data_spaces";
        public const string TYPE = "V";
        /// <summary>
        /// All four flags are false, which fits TYPE V, the sys.objects type code for a view.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int NAME_COLUMN_ID = 1;
        public const int DATA_SPACE_ID_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
        public const int TYPE_DESC_COLUMN_ID = 4;
        public const int IS_DEFAULT_COLUMN_ID = 5;
        public const int IS_SYSTEM_COLUMN_ID = 6;
    }
}

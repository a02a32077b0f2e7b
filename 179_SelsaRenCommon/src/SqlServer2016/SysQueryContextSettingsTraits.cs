/*
 * Gives constants for [sys].[query_context_settings]: its names, an ID, the type code, four flags,
 * and twelve column positions from CONTEXT_SETTINGS_ID at 1 to IS_CONTAINED at 12.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysQueryContextSettingsTraits
    {
        /// <summary>
        /// The ID is negative and differs from the ID of every other class shown here.
        /// </summary>
        public const string FULL_NAME = "[sys].[query_context_settings]";
        public const int ID = -536;
        public const string SCHEMA = "sys";
        public const string NAME = "query_context_settings";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// CONTEXT_SETTINGS_ID_COLUMN_ID is 1 here but 3 in SysQueryStoreQueryTraits, so a position
        /// is valid only for the class that declares it.
        /// </summary>
        public const int CONTEXT_SETTINGS_ID_COLUMN_ID = 1;
        public const int SET_OPTIONS_COLUMN_ID = 2;
        public const int LANGUAGE_ID_COLUMN_ID = 3;
        public const int DATE_FORMAT_COLUMN_ID = 4;
        public const int DATE_FIRST_COLUMN_ID = 5;
        public const int STATUS_COLUMN_ID = 6;
        public const int REQUIRED_CURSOR_OPTIONS_COLUMN_ID = 7;
        public const int ACCEPTABLE_CURSOR_OPTIONS_COLUMN_ID = 8;
        public const int MERGE_ACTION_TYPE_COLUMN_ID = 9;
        public const int DEFAULT_SCHEMA_ID_COLUMN_ID = 10;
        public const int IS_REPLICATION_SPECIFIC_COLUMN_ID = 11;
        public const int IS_CONTAINED_COLUMN_ID = 12;
    }
}

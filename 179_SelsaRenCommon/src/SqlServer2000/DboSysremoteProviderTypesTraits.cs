/*
 * Describes [dbo].[SYSREMOTE_PROVIDER_TYPES] through constants: naming strings, an ID, type code
 * "S" with four true flags, and ordinals 1 to 20 for its columns.
 */
namespace SelsaRen.Common.SqlServer2000
{
    public static class DboSysremoteProviderTypesTraits
    {
        public const string FULL_NAME = "[dbo].[SYSREMOTE_PROVIDER_TYPES]";
        /// <summary>
        /// Compile-time constant: callers keep the old value until they are rebuilt after a change
        /// here.
        /// </summary>
        public const int ID = 1842105603;
        public const string SCHEMA = "dbo";
        public const string NAME = "SYSREMOTE_PROVIDER_TYPES";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// Ordinals increase by one from here to BEST_MATCH_COLUMN_ID at 20, which is also the
        /// column count.
        /// </summary>
        public const int TYPE_NAME_COLUMN_ID = 1;
        public const int DATA_TYPE_COLUMN_ID = 2;
        public const int COLUMN_SIZE_COLUMN_ID = 3;
        public const int LITERAL_PREFIX_COLUMN_ID = 4;
        public const int LITERAL_SUFFIX_COLUMN_ID = 5;
        public const int CREATE_PARAMS_COLUMN_ID = 6;
        /// <summary>
        /// IS_NULLABLE_COLUMN_ID, like the other flag-sounding names in this list, is an int
        /// ordinal, not a bool.
        /// </summary>
        public const int IS_NULLABLE_COLUMN_ID = 7;
        public const int CASE_SENSITIVE_COLUMN_ID = 8;
        public const int SEARCHABLE_COLUMN_ID = 9;
        public const int UNSIGNED_ATTRIBUTE_COLUMN_ID = 10;
        public const int FIXED_PREC_SCALE_COLUMN_ID = 11;
        public const int AUTO_UNIQUE_VALUE_COLUMN_ID = 12;
        public const int LOCAL_TYPE_NAME_COLUMN_ID = 13;
        public const int MINIMUM_SCALE_COLUMN_ID = 14;
        public const int MAXIMUM_SCALE_COLUMN_ID = 15;
        public const int GUID_COLUMN_ID = 16;
        public const int TYPELIB_COLUMN_ID = 17;
        public const int VERSION_COLUMN_ID = 18;
        public const int IS_LONG_COLUMN_ID = 19;
        public const int BEST_MATCH_COLUMN_ID = 20;
    }
}

/*
 * Constants describing the view [sys].[dm_os_loaded_modules]: its bracketed full name, schema and
 * name, the type code "V", and twelve column positions numbered 1 to 12 in declaration order.
 */
namespace SelsaRen.Common.SqlServer2008
{
    public static class SysDmOsLoadedModulesTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_loaded_modules]";
        public const int ID = -1035533931;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_loaded_modules";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int BASE_ADDRESS_COLUMN_ID = 1;
        public const int FILE_VERSION_COLUMN_ID = 2;
        public const int PRODUCT_VERSION_COLUMN_ID = 3;
        public const int DEBUG_COLUMN_ID = 4;
        public const int PATCHED_COLUMN_ID = 5;
        public const int PRERELEASE_COLUMN_ID = 6;
        public const int PRIVATE_BUILD_COLUMN_ID = 7;
        public const int SPECIAL_BUILD_COLUMN_ID = 8;
        public const int LANGUAGE_COLUMN_ID = 9;
        public const int COMPANY_COLUMN_ID = 10;
        public const int DESCRIPTION_COLUMN_ID = 11;
        /// <summary>
        /// This is the position of the last column, 12, which also equals the column count because
        /// positions start at 1 with no gaps. It is separate from the NAME constant.
        /// </summary>
        public const int NAME_COLUMN_ID = 12;
    }
}

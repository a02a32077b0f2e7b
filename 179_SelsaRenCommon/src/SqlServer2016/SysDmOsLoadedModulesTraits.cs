using System.Runtime.CompilerServices;
using System.Dynamic;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant values of fields and friendly names for [sys].[dm_os_loaded_modules]
    /// </summary>
    public static class SysDmOsLoadedModulesTraits
    {
        /// <summary>
        /// [sys].[dm_os_loaded_modules] full name.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_os_loaded_modules]";
        /// <summary>
        /// [sys].[dm_os_loaded_modules] ID.
        /// </summary>
        public const int ID = -1035533931;
        /// <summary>
        /// [sys].[dm_os_loaded_modules] scheme.
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// dm_os_loaded_modules.
        /// </summary>
        public const string NAME = "dm_os_loaded_modules";
        /// <summary>
        /// V.
        /// </summary>
        public const string TYPE = "V";
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_FAKE_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// base_address.
        /// </summary>
        public const int BASE_ADDRESS_COLUMN_ID = 1;
        /// <summary>
        /// file_version.
        /// </summary>
        public const int FILE_VERSION_COLUMN_ID = 2;
        /// <summary>
        /// product_version.
        /// </summary>
        public const int PRODUCT_VERSION_COLUMN_ID = 3;
        /// <summary>
        /// debug.
        /// </summary>
        public const int DEBUG_COLUMN_ID = 4;
        /// <summary>
        /// patched.
        /// </summary>
        public const int PATCHED_COLUMN_ID = 5;
        /// <summary>
        /// prerelease.
        /// </summary>
        public const int PRERELEASE_COLUMN_ID = 6;
        /// <summary>
        /// private_build.
        /// </summary>
        public const int PRIVATE_BUILD_COLUMN_ID = 7;
        /// <summary>
        /// special_build.
        /// </summary>
        public const int SPECIAL_BUILD_COLUMN_ID = 8;
        /// <summary>
        /// language.
        /// </summary>
        public const int LANGUAGE_COLUMN_ID = 9;
        /// <summary>
        /// company.
        /// </summary>
        public const int COMPANY_COLUMN_ID = 10;
        /// <summary>
        /// description.
        /// </summary>
        public const int DESCRIPTION_COLUMN_ID = 11;
        /// <summary>
        /// name.
        /// </summary>
        public const int NAME_COLUMN_ID = 12;
    }
}

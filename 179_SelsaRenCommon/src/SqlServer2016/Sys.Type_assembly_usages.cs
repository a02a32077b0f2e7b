/*
 * Holds constants for [sys].[type_assembly_usages]: its name, ID -483, type "V", and two column
 * ordinals.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysTypeAssemblyUsagesTraits
    {
        public const string FULL_NAME = "[sys].[type_assembly_usages]";
        public const Int32 ID = -483;
        public const string SCHEMA = "sys";
        public const string NAME = "type_assembly_usages";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// USER_TYPE_ID is 1 here but 3 in SysTypesTraits, and ASSEMBLY_ID is 2. Each ordinal holds
        /// only within its own object.
        /// </summary>
        public const Int32 USER_TYPE_ID_COLUMN_ID = 1;
        public const Int32 ASSEMBLY_ID_COLUMN_ID = 2;
    }
}

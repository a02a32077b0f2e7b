/*
 * Holds constants for the [sys].[type_assembly_usages] view: its names, ID, type code, flags and
 * the one-based ordinals of its two columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2005
{

    public static class SysTypeAssemblyUsagesTraits
    {
        public const string FULL_NAME = "[sys].[type_assembly_usages]";

        public const Int32 ID = -483;

        public const string SCHEMA = "sys";

        public const string NAME = "type_assembly_usages";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = (bool)false;

        public const bool IS_TABLE = (bool)false;

        public const bool IS_FAKE_TABLE = (bool)false;

        public const bool IS_TABLE_FUNCTION = (bool)false;


        /// <summary>
        /// The user type ID sits at ordinal 1 here but at 3 in SysTypesTraits, so each class's own
        /// constant must be used.
        /// </summary>
        public const int USER_TYPE_ID_COLUMN_ID = 1;

        public const int ASSEMBLY_ID_COLUMN_ID = 2;

    }

}

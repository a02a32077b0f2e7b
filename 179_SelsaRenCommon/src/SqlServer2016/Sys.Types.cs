/*
 * Holds compile-time constants for [sys].[types]: its name parts, ID -423, type code "V" with
 * every flag false, and ordinals 1 to 15 for its columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysTypesTraits
    {
        public const string FULL_NAME = "[sys].[types]";
        public const Int32 ID = -423;
        public const string SCHEMA = "sys";
        public const string NAME = "types";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// These fifteen ordinals match the first fifteen in SysTableTypesTraits, which adds two
        /// more. Changing one here without the same change there would leave the two classes
        /// disagreeing.
        /// </summary>
        public const Int32 NAME_COLUMN_ID = 1;
        public const Int32 SYSTEM_TYPE_ID_COLUMN_ID = 2;
        public const Int32 USER_TYPE_ID_COLUMN_ID = 3;
        public const Int32 SCHEMA_ID_COLUMN_ID = 4;
        public const Int32 PRINCIPAL_ID_COLUMN_ID = 5;
        public const Int32 MAX_LENGTH_COLUMN_ID = 6;
        public const Int32 PRECISION_COLUMN_ID = 7;
        public const Int32 SCALE_COLUMN_ID = 8;
        public const Int32 COLLATION_NAME_COLUMN_ID = 9;
        public const Int32 IS_NULLABLE_COLUMN_ID = 10;
        public const Int32 IS_USER_DEFINED_COLUMN_ID = 11;
        public const Int32 IS_ASSEMBLY_TYPE_COLUMN_ID = 12;
        public const Int32 DEFAULT_OBJECT_ID_COLUMN_ID = 13;
        public const Int32 RULE_OBJECT_ID_COLUMN_ID = 14;
        /// <summary>
        /// IS_TABLE_TYPE, at 15, is the last ordinal.
        /// </summary>
        public const Int32 IS_TABLE_TYPE_COLUMN_ID = 15;
    }
}

/*
 * Describes [sys].[assembly_types] with constants for its full and split name, an ID, a type code,
 * four flags and 21 column numbers starting at 1. As in the sibling classes, the values are C#
 * consts, inlined into callers when they compile.
 */
namespace SelsaRen.Common.SqlServer2012
{
    using System;
    using System.Linq;

    //Generated from Anchor model for database SQL
    public static class SysAssemblyTypesTraits
    {
        public const string FULL_NAME  = "[sys].[assembly_types]";
        public const Int32  ID  = -424;
        public const string SCHEMA  = "sys";
        public const string NAME  = "assembly_types";
        public const string TYPE  = "V";
        public const Boolean  IS_SYSTEM_TABLE  = false;
        public const Boolean  IS_TABLE  = false;
        public const Boolean  IS_FAKE_TABLE  = false;
        public const Boolean  IS_TABLE_FUNCTION  = false;

        #region Columns

        /// <summary>
        /// Columns 1 to 14 run from NAME through RULE_OBJECT_ID; the assembly columns start at
        /// ASSEMBLY_ID = 15, and the list ends at IS_TABLE_TYPE = 21, which is the column count.
        /// </summary>
        public const Int32  NAME_COLUMN_ID = 1;
        public const Int32  SYSTEM_TYPE_ID_COLUMN_ID = 2;
        public const Int32  USER_TYPE_ID_COLUMN_ID = 3;
        public const Int32  SCHEMA_ID_COLUMN_ID = 4;
        public const Int32  PRINCIPAL_ID_COLUMN_ID = 5;
        public const Int32  MAX_LENGTH_COLUMN_ID = 6;
        public const Int32  PRECISION_COLUMN_ID = 7;
        public const Int32  SCALE_COLUMN_ID = 8;
        public const Int32  COLLATION_NAME_COLUMN_ID = 9;
        public const Int32  IS_NULLABLE_COLUMN_ID = 10;
        public const Int32  IS_USER_DEFINED_COLUMN_ID = 11;
        public const Int32  IS_ASSEMBLY_TYPE_COLUMN_ID = 12;
        public const Int32  DEFAULT_OBJECT_ID_COLUMN_ID = 13;
        public const Int32  RULE_OBJECT_ID_COLUMN_ID = 14;
        /// <summary>
        /// ASSEMBLY_ID is 15 here but 3 in SysAssembliesTraits, so a lookup in this view needs this
        /// class's constant.
        /// </summary>
        public const Int32  ASSEMBLY_ID_COLUMN_ID = 15;
        public const Int32  ASSEMBLY_CLASS_COLUMN_ID = 16;
        public const Int32  IS_BINARY_ORDERED_COLUMN_ID = 17;
        public const Int32  IS_FIXED_LENGTH_COLUMN_ID = 18;
        public const Int32  PROG_ID_COLUMN_ID = 19;
        public const Int32  ASSEMBLY_QUALIFIED_NAME_COLUMN_ID = 20;
        public const Int32  IS_TABLE_TYPE_COLUMN_ID = 21;

        #endregion
    }
}

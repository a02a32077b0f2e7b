/*
 * Holds compile-time constants for [INFORMATION_SCHEMA].[ROUTINES]: its bracketed full name, its
 * schema and name parts, an ID, a type code, four Boolean flags and a column number for each of
 * its 51 columns. Nothing here runs and nothing holds state, so callers read the constants
 * directly and no call order applies. C# copies const values into every assembly that compiles
 * against them, so a value changed here reaches other assemblies only after they are rebuilt.
 */
namespace SelsaRen.Common.SqlServer2012
{
    using System;
    using System.Linq;

    //Generated from Anchor model for database SQL
    public static class InformationSchemaRoutinesTraits
    {
        /// <summary>
        /// FULL_NAME is not computed from SCHEMA and NAME, so the three must be kept in step by
        /// hand: "[" + SCHEMA + "].[" + NAME + "]" gives "[INFORMATION_SCHEMA].[ROUTINES]".
        /// </summary>
        public const string FULL_NAME  = "[INFORMATION_SCHEMA].[ROUTINES]";
        /// <summary>
        /// Fixed signed value; no code here derives it, so it cannot be recomputed from the other
        /// constants.
        /// </summary>
        public const Int32  ID  = -693561101;
        public const string SCHEMA  = "INFORMATION_SCHEMA";
        public const string NAME  = "ROUTINES";
        /// <summary>
        /// TYPE is "V" and the four flags below are false, the same combination as in every other
        /// class shown in this namespace.
        /// </summary>
        public const string TYPE  = "V";
        public const Boolean  IS_SYSTEM_TABLE  = false;
        public const Boolean  IS_TABLE  = false;
        public const Boolean  IS_FAKE_TABLE  = false;
        public const Boolean  IS_TABLE_FUNCTION  = false;

        #region Columns

        /// <summary>
        /// Column numbers start at 1 and rise by one in declaration order with no gaps, so the last
        /// one, LAST_ALTERED_COLUMN_ID = 51, equals the column count; a zero-based position is one
        /// less, e.g. ROUTINE_NAME at 6 is position 5.
        /// </summary>
        public const Int32  SPECIFIC_CATALOG_COLUMN_ID = 1;
        public const Int32  SPECIFIC_SCHEMA_COLUMN_ID = 2;
        public const Int32  SPECIFIC_NAME_COLUMN_ID = 3;
        public const Int32  ROUTINE_CATALOG_COLUMN_ID = 4;
        public const Int32  ROUTINE_SCHEMA_COLUMN_ID = 5;
        public const Int32  ROUTINE_NAME_COLUMN_ID = 6;
        public const Int32  ROUTINE_TYPE_COLUMN_ID = 7;
        public const Int32  MODULE_CATALOG_COLUMN_ID = 8;
        public const Int32  MODULE_SCHEMA_COLUMN_ID = 9;
        public const Int32  MODULE_NAME_COLUMN_ID = 10;
        public const Int32  UDT_CATALOG_COLUMN_ID = 11;
        public const Int32  UDT_SCHEMA_COLUMN_ID = 12;
        public const Int32  UDT_NAME_COLUMN_ID = 13;
        public const Int32  DATA_TYPE_COLUMN_ID = 14;
        public const Int32  CHARACTER_MAXIMUM_LENGTH_COLUMN_ID = 15;
        public const Int32  CHARACTER_OCTET_LENGTH_COLUMN_ID = 16;
        public const Int32  COLLATION_CATALOG_COLUMN_ID = 17;
        public const Int32  COLLATION_SCHEMA_COLUMN_ID = 18;
        public const Int32  COLLATION_NAME_COLUMN_ID = 19;
        public const Int32  CHARACTER_SET_CATALOG_COLUMN_ID = 20;
        public const Int32  CHARACTER_SET_SCHEMA_COLUMN_ID = 21;
        public const Int32  CHARACTER_SET_NAME_COLUMN_ID = 22;
        public const Int32  NUMERIC_PRECISION_COLUMN_ID = 23;
        public const Int32  NUMERIC_PRECISION_RADIX_COLUMN_ID = 24;
        public const Int32  NUMERIC_SCALE_COLUMN_ID = 25;
        public const Int32  DATETIME_PRECISION_COLUMN_ID = 26;
        public const Int32  INTERVAL_TYPE_COLUMN_ID = 27;
        public const Int32  INTERVAL_PRECISION_COLUMN_ID = 28;
        public const Int32  TYPE_UDT_CATALOG_COLUMN_ID = 29;
        public const Int32  TYPE_UDT_SCHEMA_COLUMN_ID = 30;
        public const Int32  TYPE_UDT_NAME_COLUMN_ID = 31;
        public const Int32  SCOPE_CATALOG_COLUMN_ID = 32;
        public const Int32  SCOPE_SCHEMA_COLUMN_ID = 33;
        public const Int32  SCOPE_NAME_COLUMN_ID = 34;
        public const Int32  MAXIMUM_CARDINALITY_COLUMN_ID = 35;
        public const Int32  DTD_IDENTIFIER_COLUMN_ID = 36;
        public const Int32  ROUTINE_BODY_COLUMN_ID = 37;
        /// <summary>
        /// ROUTINE_DEFINITION sits at 38 between ROUTINE_BODY (37) and EXTERNAL_NAME (39);
        /// inserting a column here means renumbering every later constant to keep the sequence
        /// gap-free.
        /// </summary>
        public const Int32  ROUTINE_DEFINITION_COLUMN_ID = 38;
        public const Int32  EXTERNAL_NAME_COLUMN_ID = 39;
        public const Int32  EXTERNAL_LANGUAGE_COLUMN_ID = 40;
        public const Int32  PARAMETER_STYLE_COLUMN_ID = 41;
        public const Int32  IS_DETERMINISTIC_COLUMN_ID = 42;
        public const Int32  SQL_DATA_ACCESS_COLUMN_ID = 43;
        public const Int32  IS_NULL_CALL_COLUMN_ID = 44;
        public const Int32  SQL_PATH_COLUMN_ID = 45;
        public const Int32  SCHEMA_LEVEL_ROUTINE_COLUMN_ID = 46;
        public const Int32  MAX_DYNAMIC_RESULT_SETS_COLUMN_ID = 47;
        public const Int32  IS_USER_DEFINED_CAST_COLUMN_ID = 48;
        public const Int32  IS_IMPLICITLY_INVOCABLE_COLUMN_ID = 49;
        public const Int32  CREATED_COLUMN_ID = 50;
        public const Int32  LAST_ALTERED_COLUMN_ID = 51;

        #endregion
    }
}

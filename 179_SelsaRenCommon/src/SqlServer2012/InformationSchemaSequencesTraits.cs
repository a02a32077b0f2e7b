/*
 * Fixes the name, ID, type code, flags and 1-based column numbers of
 * [INFORMATION_SCHEMA].[SEQUENCES] as constants for other code to read.
 */
namespace SelsaRen.Common.SqlServer2012
{
    using System;
    using System.Linq;

    //Generated from Anchor model for database SQL
    public static class InformationSchemaSequencesTraits
    {
        /// <summary>
        /// FULL_NAME repeats SCHEMA and NAME in bracketed form; nothing checks them against each
        /// other, so editing one without the others leaves them disagreeing.
        /// </summary>
        public const string FULL_NAME  = "[INFORMATION_SCHEMA].[SEQUENCES]";
        public const Int32  ID  = -331432826;
        public const string SCHEMA  = "INFORMATION_SCHEMA";
        public const string NAME  = "SEQUENCES";
        public const string TYPE  = "V";
        public const Boolean  IS_SYSTEM_TABLE  = false;
        public const Boolean  IS_TABLE  = false;
        public const Boolean  IS_FAKE_TABLE  = false;
        public const Boolean  IS_TABLE_FUNCTION  = false;

        #region Columns

        /// <summary>
        /// Fifteen columns are numbered 1 to 15 in order; the DECLARED_ columns at 13 to 15 come
        /// after the plain DATA_TYPE (4), NUMERIC_PRECISION (5) and NUMERIC_SCALE (7) ones rather
        /// than next to them.
        /// </summary>
        public const Int32  SEQUENCE_CATALOG_COLUMN_ID = 1;
        public const Int32  SEQUENCE_SCHEMA_COLUMN_ID = 2;
        public const Int32  SEQUENCE_NAME_COLUMN_ID = 3;
        public const Int32  DATA_TYPE_COLUMN_ID = 4;
        public const Int32  NUMERIC_PRECISION_COLUMN_ID = 5;
        public const Int32  NUMERIC_PRECISION_RADIX_COLUMN_ID = 6;
        public const Int32  NUMERIC_SCALE_COLUMN_ID = 7;
        public const Int32  START_VALUE_COLUMN_ID = 8;
        public const Int32  MINIMUM_VALUE_COLUMN_ID = 9;
        public const Int32  MAXIMUM_VALUE_COLUMN_ID = 10;
        public const Int32  INCREMENT_COLUMN_ID = 11;
        public const Int32  CYCLE_OPTION_COLUMN_ID = 12;
        public const Int32  DECLARED_DATA_TYPE_COLUMN_ID = 13;
        public const Int32  DECLARED_NUMERIC_PRECISION_COLUMN_ID = 14;
        public const Int32  DECLARED_NUMERIC_SCALE_COLUMN_ID = 15;

        #endregion
    }
}

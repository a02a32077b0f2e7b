namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Holds constant variables for <see cref="InformationSchemaSequences" />.
    /// </summary>
    public static class InformationSchemaSequencesTraits
    {
        /// <summary>
        /// Equals to "[INFORMATION_SCHEMA].[SEQUENCES]"
        /// </summary>
        public const string FULL_NAME = "[INFORMATION_SCHEMA].[SEQUENCES]";
        /// <summary>
        /// Equals to -331432826
        /// </summary>
        public const int ID = -331432826;
        /// <summary>
        /// Equals to "INFORMATION_SCHEMA"
        /// </summary>
        public const string SCHEMA = "INFORMATION_SCHEMA";
        /// <summary>
        /// Equals to "SEQUENCES"
        /// </summary>
        public const string NAME = "SEQUENCES";
        /// <summary>
        /// Equals to "V"
        /// </summary>
        public const string TYPE = "V";
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_TABLE = false;
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_FAKE_TABLE = false;
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Equals to 1
        /// </summary>
        public const int SEQUENCE_CATALOG_COLUMN_ID = 1;
        /// <summary>
        /// Equals to 2
        /// </summary>
        public const int SEQUENCE_SCHEMA_COLUMN_ID = 2;
        /// <summary>
        /// Equals to 3
        /// </summary>
        public const int SEQUENCE_NAME_COLUMN_ID = 3;
        /// <summary>
        /// Equals to 4
        /// </summary>
        public const int DATA_TYPE_COLUMN_ID = 4;
        /// <summary>
        /// Equals to 5
        /// </summary>
        public const int NUMERIC_PRECISION_COLUMN_ID = 5;
        /// <summary>
        /// Equals to 6
        /// </summary>
        public const int NUMERIC_PRECISION_RADIX_COLUMN_ID = 6;
        /// <summary>
        /// Equals to 7
        /// </summary>
        public const int NUMERIC_SCALE_COLUMN_ID = 7;
        /// <summary>
        /// Equals to 8
        /// </summary>
        public const int START_VALUE_COLUMN_ID = 8;
        /// <summary>
        /// Equals to 9
        /// </summary>
        public const int MINIMUM_VALUE_COLUMN_ID = 9;
        /// <summary>
        /// Equals to 10
        /// </summary>
        public const int MAXIMUM_VALUE_COLUMN_ID = 10;
        /// <summary>
        /// Equals to 11
        /// </summary>
        public const int INCREMENT_COLUMN_ID = 11;
        /// <summary>
        /// Equals to 12
        /// </summary>
        public const int CYCLE_OPTION_COLUMN_ID = 12;
        /// <summary>
        /// Equals to 13
        /// </summary>
        public const int DECLARED_DATA_TYPE_COLUMN_ID = 13;
        /// <summary>
        /// Equals to 14
        /// </summary>
        public const int DECLARED_NUMERIC_PRECISION_COLUMN_ID = 14;
        /// <summary>
        /// Equals to 15
        /// </summary>
        public const int DECLARED_NUMERIC_SCALE_COLUMN_ID = 15;
    }
}

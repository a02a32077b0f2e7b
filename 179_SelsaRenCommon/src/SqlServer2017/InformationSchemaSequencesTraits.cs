/*
 * Constants for INFORMATION_SCHEMA.SEQUENCES: its quoted full name and the schema and name parts,
 * the view type code, four flags that are all false, and 1-based ids for its 15 columns. Being
 * const, the values are fixed into callers when they compile.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class InformationSchemaSequencesTraits
    {
       public const string FULL_NAME = "[INFORMATION_SCHEMA].[SEQUENCES]";
       public const int ID = -331432826;

       public const string SCHEMA = "INFORMATION_SCHEMA";
       public const string NAME = "SEQUENCES";
       public const string TYPE = "V";

       public const bool IS_SYSTEM_TABLE = false;
       public const bool IS_TABLE = false;
       public const bool IS_FAKE_TABLE = false;
       public const bool IS_TABLE_FUNCTION = false;

       /// <summary>
       /// Ids run from 1 to 15 without gaps, in the same order as the constants below.
       /// </summary>
       public const int SEQUENCE_CATALOG_COLUMN_ID = 1;
       public const int SEQUENCE_SCHEMA_COLUMN_ID = 2;
       public const int SEQUENCE_NAME_COLUMN_ID = 3;
       public const int DATA_TYPE_COLUMN_ID = 4;
       public const int NUMERIC_PRECISION_COLUMN_ID = 5;
       public const int NUMERIC_PRECISION_RADIX_COLUMN_ID = 6;
       public const int NUMERIC_SCALE_COLUMN_ID = 7;
       public const int START_VALUE_COLUMN_ID = 8;
       public const int MINIMUM_VALUE_COLUMN_ID = 9;
       public const int MAXIMUM_VALUE_COLUMN_ID = 10;
       public const int INCREMENT_COLUMN_ID = 11;
       public const int CYCLE_OPTION_COLUMN_ID = 12;
       /// <summary>
       /// The DECLARED_* ids 13–15 are separate from DATA_TYPE (4), NUMERIC_PRECISION (5) and
       /// NUMERIC_SCALE (7), so the declared and actual forms of each column need their own id.
       /// </summary>
       public const int DECLARED_DATA_TYPE_COLUMN_ID = 13;
       public const int DECLARED_NUMERIC_PRECISION_COLUMN_ID = 14;
       public const int DECLARED_NUMERIC_SCALE_COLUMN_ID = 15;
    }
}

/*
 * Describes one view, [##MS_PolicyEventProcessingLogin##].[vJobCandidate], entirely as
 * compile-time constants: its quoted full name, object ID, schema, name, type code and four
 * boolean flags (all false), then column positions 1 to 16 with no gaps. Because the members are
 * const, their values are compiled into each caller, so an edit here reaches another assembly only
 * after that assembly is rebuilt.
 */
namespace SelsaRen.Common.SqlServer2008
{
    public static class MsPolicyEventProcessingLoginvJobCandidateTraits
    {
        /// <summary>
        /// The brackets quote SCHEMA and NAME, including the # characters in the schema name, and
        /// this string has to be kept in step with those two constants.
        /// </summary>
        public const string FULL_NAME = "[##MS_PolicyEventProcessingLogin##].[vJobCandidate]";
        public const int ID = 1453248232;
        public const string SCHEMA = "##MS_PolicyEventProcessingLogin##";
        public const string NAME = "vJobCandidate";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int JOBCANDIDATEID_COLUMN_ID = 1;
        public const int EMPLOYEEID_COLUMN_ID = 2;
        public const int NAME_PREFIX_COLUMN_ID = 3;
        public const int NAME_FIRST_COLUMN_ID = 4;
        public const int NAME_MIDDLE_COLUMN_ID = 5;
        public const int NAME_LAST_COLUMN_ID = 6;
        public const int NAME_SUFFIX_COLUMN_ID = 7;
        public const int SKILLS_COLUMN_ID = 8;
        public const int ADDR_TYPE_COLUMN_ID = 9;
        public const int ADDR_LOC_COUNTRYREGION_COLUMN_ID = 10;
        public const int ADDR_LOC_STATE_COLUMN_ID = 11;
        public const int ADDR_LOC_CITY_COLUMN_ID = 12;
        public const int ADDR_POSTALCODE_COLUMN_ID = 13;
        public const int EMAIL_COLUMN_ID = 14;
        public const int WEBSITE_COLUMN_ID = 15;
        public const int MODIFIEDDATE_COLUMN_ID = 16;
    }
}

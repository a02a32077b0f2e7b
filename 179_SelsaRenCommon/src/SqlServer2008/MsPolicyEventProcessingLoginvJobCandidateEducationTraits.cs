/*
 * Constants for [##MS_PolicyEventProcessingLogin##].[vJobCandidateEducation]: full name, ID,
 * schema, name, type code, four false flags and 13 column positions numbered from 1.
 */
namespace SelsaRen.Common.SqlServer2008
{
    /// <summary>
    /// Traits for table or view [##MS_PolicyEventProcessingLogin##].[vJobCandidateEducation]
    /// </summary>
    public static class MsPolicyEventProcessingLoginvJobCandidateEducationTraits
    {
        public const string FULL_NAME = "[##MS_PolicyEventProcessingLogin##].[vJobCandidateEducation]";
        public const int ID = 1485248346;
        public const string SCHEMA = "##MS_PolicyEventProcessingLogin##";
        public const string NAME = "vJobCandidateEducation";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// JOBCANDIDATEID takes position 1, as it does in vJobCandidateEmployment.
        /// </summary>
        public const int JOBCANDIDATEID_COLUMN_ID = 1;
        /// <summary>
        /// The EDU_ columns fill positions 2 to 13 in declared order.
        /// </summary>
        public const int EDU_LEVEL_COLUMN_ID = 2;
        public const int EDU_STARTDATE_COLUMN_ID = 3;
        public const int EDU_ENDDATE_COLUMN_ID = 4;
        public const int EDU_DEGREE_COLUMN_ID = 5;
        public const int EDU_MAJOR_COLUMN_ID = 6;
        public const int EDU_MINOR_COLUMN_ID = 7;
        public const int EDU_GPA_COLUMN_ID = 8;
        public const int EDU_GPASCALE_COLUMN_ID = 9;
        public const int EDU_SCHOOL_COLUMN_ID = 10;
        /// <summary>
        /// The location columns 11 to 13 run country-region, state, city, the same order as in
        /// vJobCandidateEmployment.
        /// </summary>
        public const int EDU_LOC_COUNTRYREGION_COLUMN_ID = 11;
        public const int EDU_LOC_STATE_COLUMN_ID = 12;
        public const int EDU_LOC_CITY_COLUMN_ID = 13;

    }
}

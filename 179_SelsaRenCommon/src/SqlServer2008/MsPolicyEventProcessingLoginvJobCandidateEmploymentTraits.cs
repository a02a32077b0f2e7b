/*
 * Constants for [##MS_PolicyEventProcessingLogin##].[vJobCandidateEmployment]: full name, ID,
 * schema, name, type code, four false flags and eleven 1-based column positions.
 */
namespace SelsaRen.Common.SqlServer2008
{
    /// <summary>
    /// Traits for table or view [##MS_PolicyEventProcessingLogin##].[vJobCandidateEmployment]
    /// </summary>
    public static class MsPolicyEventProcessingLoginvJobCandidateEmploymentTraits
    {
        public const string FULL_NAME = "[##MS_PolicyEventProcessingLogin##].[vJobCandidateEmployment]";
        public const int ID = 1469248289;
        public const string SCHEMA = "##MS_PolicyEventProcessingLogin##";
        public const string NAME = "vJobCandidateEmployment";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Only position 1 is shared with vJobCandidateEducation. The EMP_ columns take 2 to 11.
        /// </summary>
        public const int JOBCANDIDATEID_COLUMN_ID = 1;
        public const int EMP_STARTDATE_COLUMN_ID = 2;
        public const int EMP_ENDDATE_COLUMN_ID = 3;
        public const int EMP_ORGNAME_COLUMN_ID = 4;
        public const int EMP_JOBTITLE_COLUMN_ID = 5;
        public const int EMP_RESPONSIBILITY_COLUMN_ID = 6;
        public const int EMP_FUNCTIONCATEGORY_COLUMN_ID = 7;
        public const int EMP_INDUSTRYCATEGORY_COLUMN_ID = 8;
        /// <summary>
        /// The location columns 9 to 11 run country-region, state, city. CITY at 11 is the last
        /// column.
        /// </summary>
        public const int EMP_LOC_COUNTRYREGION_COLUMN_ID = 9;
        public const int EMP_LOC_STATE_COLUMN_ID = 10;
        public const int EMP_LOC_CITY_COLUMN_ID = 11;

    }
}

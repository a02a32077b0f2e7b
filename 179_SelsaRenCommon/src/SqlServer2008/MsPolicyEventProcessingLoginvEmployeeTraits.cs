/*
 * Constants for [##MS_PolicyEventProcessingLogin##].[vEmployee]: bracketed full name, ID, schema,
 * name, type code, four false flags and 17 column positions. Each value is a const literal, so
 * nothing ties a position to the view at run time.
 */
namespace SelsaRen.Common.SqlServer2008
{
    /// <summary>
    /// Traits for table or view [##MS_PolicyEventProcessingLogin##].[vEmployee]
    /// </summary>
    public static class MsPolicyEventProcessingLoginvEmployeeTraits
    {
        /// <summary>
        /// SCHEMA and NAME joined, each in square brackets.
        /// </summary>
        public const string FULL_NAME = "[##MS_PolicyEventProcessingLogin##].[vEmployee]";
        public const int ID = 1373247947;
        public const string SCHEMA = "##MS_PolicyEventProcessingLogin##";
        public const string NAME = "vEmployee";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Numbering starts at 1 and runs without gaps to 17.
        /// </summary>
        public const int EMPLOYEEID_COLUMN_ID = 1;
        public const int TITLE_COLUMN_ID = 2;
        public const int FIRSTNAME_COLUMN_ID = 3;
        public const int MIDDLENAME_COLUMN_ID = 4;
        public const int LASTNAME_COLUMN_ID = 5;
        public const int SUFFIX_COLUMN_ID = 6;
        public const int JOBTITLE_COLUMN_ID = 7;
        /// <summary>
        /// From PHONE at 8 onward the layout no longer matches vEmployeeDepartment, which has
        /// DEPARTMENT at 8.
        /// </summary>
        public const int PHONE_COLUMN_ID = 8;
        public const int EMAILADDRESS_COLUMN_ID = 9;
        public const int EMAILPROMOTION_COLUMN_ID = 10;
        public const int ADDRESSLINE1_COLUMN_ID = 11;
        public const int ADDRESSLINE2_COLUMN_ID = 12;
        public const int CITY_COLUMN_ID = 13;
        public const int STATEPROVINCENAME_COLUMN_ID = 14;
        public const int POSTALCODE_COLUMN_ID = 15;
        public const int COUNTRYREGIONNAME_COLUMN_ID = 16;
        /// <summary>
        /// ADDITIONALCONTACTINFO at 17 is the last column.
        /// </summary>
        public const int ADDITIONALCONTACTINFO_COLUMN_ID = 17;

    }
}

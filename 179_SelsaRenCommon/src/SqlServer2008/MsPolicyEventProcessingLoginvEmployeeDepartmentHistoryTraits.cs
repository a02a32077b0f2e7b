/*
 * Constants for [##MS_PolicyEventProcessingLogin##].[vEmployeeDepartmentHistory]: name parts, ID,
 * type code, four false flags and eleven column positions counted from 1.
 */
namespace SelsaRen.Common.SqlServer2008
{
    /// <summary>
    /// Traits for table or view [##MS_PolicyEventProcessingLogin##].[vEmployeeDepartmentHistory]
    /// </summary>
    public static class MsPolicyEventProcessingLoginvEmployeeDepartmentHistoryTraits
    {
        public const string FULL_NAME = "[##MS_PolicyEventProcessingLogin##].[vEmployeeDepartmentHistory]";
        public const int ID = 1405248061;
        public const string SCHEMA = "##MS_PolicyEventProcessingLogin##";
        public const string NAME = "vEmployeeDepartmentHistory";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 6 match those in vEmployee and vEmployeeDepartment.
        /// </summary>
        public const int EMPLOYEEID_COLUMN_ID = 1;
        public const int TITLE_COLUMN_ID = 2;
        public const int FIRSTNAME_COLUMN_ID = 3;
        public const int MIDDLENAME_COLUMN_ID = 4;
        public const int LASTNAME_COLUMN_ID = 5;
        public const int SUFFIX_COLUMN_ID = 6;
        /// <summary>
        /// SHIFT sits at 7, where vEmployeeDepartment has JOBTITLE.
        /// </summary>
        public const int SHIFT_COLUMN_ID = 7;
        public const int DEPARTMENT_COLUMN_ID = 8;
        public const int GROUPNAME_COLUMN_ID = 9;
        public const int STARTDATE_COLUMN_ID = 10;
        /// <summary>
        /// ENDDATE at 11 has no counterpart in vEmployeeDepartment, which ends at STARTDATE 10.
        /// </summary>
        public const int ENDDATE_COLUMN_ID = 11;

    }
}

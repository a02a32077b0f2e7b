/*
 * Constants for [##MS_PolicyEventProcessingLogin##].[vEmployeeDepartment]: full name, ID, schema,
 * name, type code, four false flags and ten 1-based column positions.
 */
namespace SelsaRen.Common.SqlServer2008
{
    /// <summary>
    /// Traits for table or view [##MS_PolicyEventProcessingLogin##].[vEmployeeDepartment]
    /// </summary>
    public static class MsPolicyEventProcessingLoginvEmployeeDepartmentTraits
    {
        public const string FULL_NAME = "[##MS_PolicyEventProcessingLogin##].[vEmployeeDepartment]";
        public const int ID = 1389248004;
        public const string SCHEMA = "##MS_PolicyEventProcessingLogin##";
        public const string NAME = "vEmployeeDepartment";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 7 are the same as in vEmployee, but from 8 onward the columns differ.
        /// </summary>
        public const int EMPLOYEEID_COLUMN_ID = 1;
        public const int TITLE_COLUMN_ID = 2;
        public const int FIRSTNAME_COLUMN_ID = 3;
        public const int MIDDLENAME_COLUMN_ID = 4;
        public const int LASTNAME_COLUMN_ID = 5;
        public const int SUFFIX_COLUMN_ID = 6;
        public const int JOBTITLE_COLUMN_ID = 7;
        public const int DEPARTMENT_COLUMN_ID = 8;
        public const int GROUPNAME_COLUMN_ID = 9;
        /// <summary>
        /// STARTDATE at 10 is the last column.
        /// </summary>
        public const int STARTDATE_COLUMN_ID = 10;

    }
}

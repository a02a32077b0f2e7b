/*
 * Gives the SQL Server 2014 view sys.numbered_procedure_parameters as constants for its names, id,
 * view type code, flags and eleven column ordinals.
 */
#pragma warning disable CS1591

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysNumberedProcedureParametersTraits
    {
        public const string FULL_NAME = "[sys].[numbered_procedure_parameters]";
        public const int ID = -419;
        public const string SCHEMA = "sys";
        public const string NAME = "numbered_procedure_parameters";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int OBJECT_ID_COLUMN_ID = 1;
        /// <summary>
        /// This extra column shifts every later column one place compared with SysParametersTraits.
        /// NAME is 3 here but 2 there, and IS_CURSOR_REF is 11 here but 10 there, so ordinals must
        /// not be copied between the two classes.
        /// </summary>
        public const int PROCEDURE_NUMBER_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int PARAMETER_ID_COLUMN_ID = 4;
        public const int SYSTEM_TYPE_ID_COLUMN_ID = 5;
        public const int USER_TYPE_ID_COLUMN_ID = 6;
        public const int MAX_LENGTH_COLUMN_ID = 7;
        public const int PRECISION_COLUMN_ID = 8;
        public const int SCALE_COLUMN_ID = 9;
        public const int IS_OUTPUT_COLUMN_ID = 10;
        public const int IS_CURSOR_REF_COLUMN_ID = 11;
    }
}

#pragma warning restore CS1591

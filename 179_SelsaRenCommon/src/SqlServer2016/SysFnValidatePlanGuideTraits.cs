/*
 * Gives one SQL Server system object's names, ID, type code, four false flags and four column
 * positions numbered 1 to 4.
 */
using SelsaRen.Common.SqlServer2016;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysFnValidatePlanGuideTraits
    {
#region ENUMS

#endregion

#region CONSTANTS
        /// <summary>
        /// Built from SCHEMA and NAME as "[sys].[fn_validate_plan_guide]", so the three must change
        /// together.
        /// </summary>
        public const string FULL_NAME = "[sys].[fn_validate_plan_guide]";
        public const int ID = -494740250;

        public const string SCHEMA = "sys";
        public const string NAME = "fn_validate_plan_guide";
        public const string TYPE = "IF";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int MSGNUM_COLUMN_ID = 1;
        public const int SEVERITY_COLUMN_ID = 2;
        public const int STATE_COLUMN_ID = 3;
        public const int MESSAGE_COLUMN_ID = 4;
#endregion
    }
}

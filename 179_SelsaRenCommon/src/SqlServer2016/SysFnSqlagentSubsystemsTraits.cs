/*
 * Supplies one SQL Server system object's names, ID, type code, four false flags and nine column
 * positions, 1 through 9 in order.
 */
using SelsaRen.Common.SqlServer2016;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysFnSqlagentSubsystemsTraits
    {
#region ENUMS

#endregion

#region CONSTANTS
        /// <summary>
        /// Const strings are compiled into every caller, so a changed name takes effect only in
        /// assemblies rebuilt against this class.
        /// </summary>
        public const string FULL_NAME = "[sys].[fn_sqlagent_subsystems]";
        public const int ID = -91301071;

        public const string SCHEMA = "sys";
        public const string NAME = "fn_sqlagent_subsystems";
        public const string TYPE = "TF";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int SUBSYSTEM_ID_COLUMN_ID = 1;
        public const int SUBSYSTEM_COLUMN_ID = 2;
        /// <summary>
        /// DESCRIPTION_ID_COLUMN_ID is a position like the others, 3, not an identifier value.
        /// </summary>
        public const int DESCRIPTION_ID_COLUMN_ID = 3;
        public const int SUBSYSTEM_DLL_COLUMN_ID = 4;
        public const int AGENT_EXE_COLUMN_ID = 5;
        public const int START_ENTRY_POINT_COLUMN_ID = 6;
        public const int EVENT_ENTRY_POINT_COLUMN_ID = 7;
        public const int STOP_ENTRY_POINT_COLUMN_ID = 8;
        public const int MAX_WORKER_THREADS_COLUMN_ID = 9;
#endregion
    }
}

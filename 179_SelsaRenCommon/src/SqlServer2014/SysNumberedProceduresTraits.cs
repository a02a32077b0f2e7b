/*
 * Constants for the SQL Server 2014 view sys.numbered_procedures: its names, id, view type code,
 * flags and the ordinals of its three columns.
 */
#pragma warning disable CS1591

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysNumberedProceduresTraits
    {
        public const string FULL_NAME = "[sys].[numbered_procedures]";
        public const int ID = -418;
        public const string SCHEMA = "sys";
        public const string NAME = "numbered_procedures";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int PROCEDURE_NUMBER_COLUMN_ID = 2;
        /// <summary>
        /// Third and last column. OBJECT_ID and PROCEDURE_NUMBER hold the same positions, 1 and 2,
        /// as in SysNumberedProcedureParametersTraits.
        /// </summary>
        public const int DEFINITION_COLUMN_ID = 3;
    }
}

#pragma warning restore CS1591

/*
 * Provides constants for the view [sys].[syspermissions]: its name parts, id, and type code V with
 * every kind flag false, followed by 1-based ordinals for its eleven columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    #region System.Object Name Constants
    public static partial class SysSyspermissionsTraits
    {
        public const string FULL_NAME = "[sys].[syspermissions]";
        public const int ID = -136;

        public const string SCHEMA = "sys";
        public const string NAME = "syspermissions";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
    }
    #endregion

    #region Object Column Index Constants
    public static partial class SysSyspermissionsTraits
    {
        public const int ID_COLUMN_ID = 1;
        public const int GRANTEE_COLUMN_ID = 2;
        public const int GRANTOR_COLUMN_ID = 3;
        /// <summary>
        /// From ordinal 4 on, the columns come in ADD and MOD pairs for ACT, SEL, UPD and REF, so
        /// each ADD ordinal is even and its MOD partner is the next odd number, for example SELADD
        /// 6 and SELMOD 7.
        /// </summary>
        public const int ACTADD_COLUMN_ID = 4;
        public const int ACTMOD_COLUMN_ID = 5;
        public const int SELADD_COLUMN_ID = 6;
        public const int SELMOD_COLUMN_ID = 7;
        public const int UPDADD_COLUMN_ID = 8;
        public const int UPDMOD_COLUMN_ID = 9;
        public const int REFADD_COLUMN_ID = 10;
        public const int REFMOD_COLUMN_ID = 11;
    }
    #endregion

} // SelsaRen.Common.SqlServer2008

/*
 * Holds constants for [sys].[dm_cdc_errors]: its quoted name parts, a fixed ID, a type code and
 * flags, and 1-based ids for its ten columns, kept in listed order with no gaps.
 */
namespace SelsaRen.Common.SqlServer2014;

public static class SysDmCdcErrorsTraits
{
    public const string FULL_NAME = "[sys].[dm_cdc_errors]";        public const int ID = -425657552;
    public const string SCHEMA = "sys";                             public const string NAME = "dm_cdc_errors";
    public const string TYPE = "V";                                 public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;                             public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;                    public const int SESSION_ID_COLUMN_ID = 1;
    public const int PHASE_NUMBER_COLUMN_ID = 2;                    public const int ENTRY_TIME_COLUMN_ID = 3;
    /// <summary>
    /// The error number, severity, state and message columns take consecutive ids 4 through 7.
    /// </summary>
    public const int ERROR_NUMBER_COLUMN_ID = 4;                    public const int ERROR_SEVERITY_COLUMN_ID = 5;
    public const int ERROR_STATE_COLUMN_ID = 6;                     public const int ERROR_MESSAGE_COLUMN_ID = 7;
    public const int START_LSN_COLUMN_ID = 8;                       public const int BEGIN_LSN_COLUMN_ID = 9;
    /// <summary>
    /// SEQUENCE_VALUE is last at 10, after the two LSN columns at 8 and 9.
    /// </summary>
    public const int SEQUENCE_VALUE_COLUMN_ID = 10;
}

/*
 * Holds the fixed display text and format patterns that turn SQL Server metadata into readable
 * report values: labels for alert, function, procedure, job, schedule, role and index kinds,
 * encryption descriptions, weekday names, and numeric, date and time format strings. The class is
 * static and holds only const strings, so it keeps no state and needs no call order. Each value is
 * a compile-time constant copied into the code that reads it within this assembly, so an edit
 * takes effect only after a rebuild.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
    internal static class DataConstants
    {
        internal const string ALERT_TYPE_SQL_SERVER_EVENT = "SQL server event alert";
        internal const string ALERT_TYPE_SQL_SERVER_PERFOMANCE = "SQL Server perfomance condition alert";
        internal const string ALERT_TYPE_WMI_EVENT = "WMI event alert";
        /// <summary>
        /// The four ALGORITM_DESCRIPTION values are upper-case phrases in SQL keyword style, unlike
        /// the sentence-case labels around them.
        /// </summary>
        internal const string ALGORITM_DESCRIPTION_ENCRYPTED_BY_MASTER_KEY = "ENCRYPTED BY MASTER KEY";
        internal const string ALGORITM_DESCRIPTION_ENCRYPTED_BY_PASSWORD = "ENCRYPTED BY PASSWORD";
        internal const string ALGORITM_DESCRIPTION_ENCRYPTED_BY_SERVICE_MASTER_KEY = "ENCRYPTED BY SERVICE MASTER KEY";
        internal const string ALGORITM_DESCRIPTION_NO_PRIVATE_KEY = "NO PRIVATE KEY";
        internal const string ALGORITM_RSA_1024 = "RSA_1024";
        internal const string ALGORITM_RSA_2048 = "RSA_2048";
        internal const string ALGORITM_RSA_512 = "RSA_512";
        /// <summary>
        /// Custom numeric format with up to three optional decimals, so trailing zeros are dropped:
        /// 12.5 gives "12.5", 0.12345 gives "0.123" and 4.0 gives "4". The decimal separator
        /// follows the formatting culture.
        /// </summary>
        internal const string AVG_FREE_BYTES_PERCENT_FORMAT = "0.###";
        internal const string CHECK_WORD_OFF = "OFF";
        internal const string CHECK_WORD_ON = "ON";
        /// <summary>
        /// In .NET custom date formats the '/' is replaced by the current culture's date separator,
        /// so the output varies by culture unless an invariant culture is passed.
        /// </summary>
        internal const string DATE_FORMAT = "MM/dd/yyyy";
        /// <summary>
        /// Two optional decimals, one fewer than AVG_FREE_BYTES_PERCENT_FORMAT: 3.14159 gives
        /// "3.14" and 50.0 gives "50".
        /// </summary>
        internal const string DEFAULT_PERCENT_FORMAT = "0.##";
        /// <summary>
        /// Holds the digit zero as a string rather than as an int.
        /// </summary>
        internal const string DEFAULT_SIZE = "0";
        internal const string FUNCTION_TYPE_CLR_AGGREGATE_FUNCTION = "CLR aggregate function";
        internal const string FUNCTION_TYPE_CLR_FUNCTION = "CLR function";
        internal const string FUNCTION_TYPE_CLR_TABLE_FUNCTION = "CLR table function";
        internal const string FUNCTION_TYPE_INLINE = "Inline";
        internal const string FUNCTION_TYPE_SCALAR = "Scalar";
        internal const string FUNCTION_TYPE_TABLE = "Table";
        internal const string IMPLEMENTATION_TYPE_CLR = "CLR";
        internal const string IMPLEMENTATION_TYPE_TRANSACT_SQL = "Transact SQL";
        internal const string JOB_SCHEDULE_FREQUENCY_TYPE_DAILY = "Daily";
        internal const string JOB_SCHEDULE_FREQUENCY_TYPE_MONTHLY = "Monthly";
        /// <summary>
        /// Values in the schedule-frequency group are single PascalCase words with no spaces,
        /// unlike the spaced labels elsewhere in this class.
        /// </summary>
        internal const string JOB_SCHEDULE_FREQUENCY_TYPE_MONTHLY_RELATIVE = "MonthlyRelative";
        internal const string JOB_SCHEDULE_FREQUENCY_TYPE_ON_IDLE = "OnIdle";
        internal const string JOB_SCHEDULE_FREQUENCY_TYPE_ONCE = "Once";
        internal const string JOB_SCHEDULE_FREQUENCY_TYPE_RUN_SERVICE_STARTS = "RunServiceStarts";
        internal const string JOB_SCHEDULE_FREQUENCY_TYPE_WEEKLY = "Weekly";
        internal const string JOB_TYPE_INVALID = "The job is invalid";
        internal const string JOB_TYPE_LOCAL = "Local job";
        internal const string JOB_TYPE_MULTISERVER = "Multi-server job";
        internal const string JOB_TYPE_UNKNOWN = "Unknown job type";
        internal const string NO_DATE = "No date";
        internal const string OBJECT_TYPE_PROC = "P";
        /// <summary>
        /// Composite format with two slots and one space between them:
        /// string.Format(PARAMETERS_2_SPACE, "nvarchar", "(50)") yields "nvarchar (50)".
        /// </summary>
        internal const string PARAMETERS_2_SPACE = "{0} {1}";
        internal const string PRIMARY_XML = "Primary Xml index";
        internal const string PROCEDURE_TYPE_CLR = "CLR stored procedure";
        internal const string PROCEDURE_TYPE_STANDARD = "Standard T-SQL";
        internal const string ROLE_TYPE_APPLICATION_ROLE = "ApplicationRole";
        /// <summary>
        /// Lower case, unlike the other role labels.
        /// </summary>
        internal const string ROLE_TYPE_PUBLIC = "public";
        internal const string ROLE_TYPE_STANDARD_ROLE = "Standard role (built-in)";
        internal const string ROLE_TYPE_USER_DEFINED_ROLE = "User-defined role";
        internal const string SECONDARY_XML = "Xml index";
        internal const string SORT_DIRECTION_ASCENDING = "ascending";
        internal const string SORT_DIRECTION_DESCENDING = "descending";
        /// <summary>
        /// HH is a two-digit 24-hour clock, so 1:05:09 in the afternoon formats as "13:05:09"; the
        /// ':' follows the culture's time separator.
        /// </summary>
        internal const string TIME_FORMAT = "HH:mm:ss";
        /// <summary>
        /// Composite format with one slot: passing 30 yields "30 sec".
        /// </summary>
        internal const string TIMESPAN_SEC = "{0} sec";
        internal const string WEEK_DAY_DAY = "Day";
        internal const string WEEK_DAY_FRIDAY = "Friday";
        internal const string WEEK_DAY_MONDAY = "Monday";
        internal const string WEEK_DAY_SATURDAY = "Saturday";
        internal const string WEEK_DAY_SUNDAY = "Sunday";
        internal const string WEEK_DAY_THURSDAY = "Thursday";
        internal const string WEEK_DAY_TUESDAY = "Tuesday";
        internal const string WEEK_DAY_WEDNESDAY = "Wednesday";
        /// <summary>
        /// Besides the seven day names, the WEEK_DAY group has three broader labels: Day, Weekday
        /// and Weekend day.
        /// </summary>
        internal const string WEEK_DAY_WEEKDAY = "Weekday";
        internal const string WEEK_DAY_WEEKEND_DAY = "Weekend day";
    }
}

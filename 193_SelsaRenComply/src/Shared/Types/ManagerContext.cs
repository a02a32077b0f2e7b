using System;
using System.Reflection;
using SelsaRen.Comply.Shared.Managers;

namespace SelsaRen.Comply.Shared.Types
{
    /// <summary>
    /// ManagerContext represents all context informations for a given manager instance
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class ManagerContext
    {
        /// <summary>
        /// Default showTimeAsUTC value
        /// </summary>
        public const bool DEFAULT_SHOW_TIME_AS_UTC = false;

        /// <summary>
        /// Default datetime format value
        /// </summary>
        public const string DEFAULT_DATETIME_FORMAT = "MM/dd/yyyy hh:mm:ss.fff tt";

        /// <summary>
        /// Default database case sensitive value
        /// </summary>
        public const bool DEFAULT_CASE_SENSITIVE = false;

        /// <summary>
        /// Shared instance, created by Default on first use.
        /// </summary>
        private static ManagerContext s_managerContext;

        /// <summary>
        /// True if the data retrieved by the Manager will be shown as UTC
        /// </summary>
        public bool ShowTimeAsUtc { get; set; }

        /// <summary>
        /// The format that the data retrieved by the Manager will be shown in a datetime format
        /// </summary>
        public string DateTimeFormatString { get; set; }

        /// <summary>
        /// A setting that indicates if the database collation is case sensitive or not
        /// </summary>
        public bool CaseSensitive { get; set; }

        /// <summary>
        /// Indicates if SelsaRen is in upgrade mode
        /// </summary>
        public bool IsUpgrade { get; set; }

        /// <summary>
        /// Indicates debug mode. If true output all debug messages to eventlog
        /// </summary>
        public bool IsDebug { get; set; }

        /// <summary>
        /// Gets the default manager context, created on first use
        /// </summary>
        public static ManagerContext Default
        {
            get
            {
                // With no lock, concurrent first calls can create separate instances. Only the
                // last one assigned is kept.
                if (s_managerContext == null) //intentonly no locking for performance is done
                    s_managerContext = new ManagerContext();

                return s_managerContext;
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ManagerContext()
        {
            DateTimeFormatString = DEFAULT_DATETIME_FORMAT;
            ShowTimeAsUtc = DEFAULT_SHOW_TIME_AS_UTC;
            CaseSensitive = DEFAULT_CASE_SENSITIVE;
            IsDebug = false;
        }

        /// <summary>
        /// Format date using timezone and date format
        /// </summary>
        /// <param name="dateTimeOffsetValue">Date to format</param>
        /// <returns>Formatted date string</returns>
        internal string FormatDate(DateTimeOffset dateTimeOffsetValue)
        {
            if (ShowTimeAsUtc)
            {
                // UtcDateTime shifts the value by its offset, for example 10:00 +02:00 becomes
                // 08:00.
                DateTime dateTime = dateTimeOffsetValue.UtcDateTime;
                return dateTime.ToString(DateTimeFormatString);
            }

            // Converts to the machine's local zone before formatting.
            return dateTimeOffsetValue.LocalDateTime.ToString(DateTimeFormatString);
        }

        /// <summary>
        /// Gets the date time info
        /// </summary>
        public string GetDateTimeInfo()
        {
            // For example: "Date/time format: MM/dd/yyyy hh:mm:ss.fff tt (local)".
            return string.Format("Date/time format: {0} ({1})", DateTimeFormatString, ShowTimeAsUtc ? "UTC" : "local");
        }
    }
}

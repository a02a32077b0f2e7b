using System;
using System.ServiceModel;

namespace SelsaRen.Audit.Shared.Types
{
    /// <summary>
    /// Display settings for dates and case handling. Entities without their own context share the
    /// single Default instance.
    /// </summary>
    [Serializable]
    public class ManagerContext
    {
        public const bool DEFAULT_CASE_SENSITIVE = false;
        /// <summary>
        /// Gives a 12-hour clock with milliseconds and an AM/PM marker, for example "03/07/2021
        /// 02:05:09.123 PM".
        /// </summary>
        public const string DEFAULT_DATETIME_FORMAT = "MM/dd/yyyy hh:mm:ss.fff tt";
        public const bool DEFAULT_SHOW_TIME_AS_UTC = false;

        /// <summary>
        /// Gets or sets a value indicating whether [case sensitive].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [case sensitive]; otherwise, <c>false</c>.
        /// </value>
        public bool CaseSensitive { get; set; }

        /// <summary>
        /// Gets or sets the date time format string.
        /// Next default value is used MM/dd/yyyy hh:mm:ss.fff tt.
        /// </summary>
        /// <value>
        /// The date time format string.
        /// </value>
        public string DateTimeFormatString { get; set; } = DEFAULT_DATETIME_FORMAT;
        /// <summary>
        /// Created lazily by Default. No locking is used, so concurrent first calls may each build
        /// an instance.
        /// </summary>
        private static ManagerContext s_managerContext;

        /// <summary>
        /// Gets the default managaer context.
        /// </summary>
        /// <value>
        /// The default.
        /// </value>
        public static ManagerContext Default
        {
            get
            {
                // Settings changed on Default are seen by every entity that has no context of its
                // own.
                if (s_managerContext == null)
                    s_managerContext = new ManagerContext();

                return s_managerContext;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show time as UTC].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show time as UTC]; otheriwse local time, <c>false</c>.
        /// </value>
        public bool ShowTimeAsUtc { get; set; }

        /// <summary>
        /// Gets the date time information.
        /// </summary>
        /// <returns></returns>
        public string GetDateTimeInfo()
        {
            // One-line description of the active format and time zone mode, for report headers.
            return String.Format("Date/time format: {0} ({1})", DateTimeFormatString, ShowTimeAsUtc ? "UTC" : "local");
        }

        internal string FormatDate(DateTimeOffset dateTimeOffsetValue)
        {
            if (ShowTimeAsUtc)
            {
                // Converts to UTC before formatting.
                return dateTimeOffsetValue.UtcDateTime.ToString(DateTimeFormatString);
            }
            else
            {
                // Converts to the machine's local zone before formatting.
                return dateTimeOffsetValue.LocalDateTime.ToString(DateTimeFormatString);
            }
        }

    }
}

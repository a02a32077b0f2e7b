using System;

namespace SelsaRen.Comply.Shared.Types
{
	/// <summary>
	/// Holds settings for ManagementClient from configuration file
	/// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true)]
	public class ManagerContext
	{
        public const bool DEFAULT_SHOW_TIME_AS_UTC = false;
        /// <summary>
        /// Example: 03/07/2024 02:05:09.123 PM, a 12-hour clock with an AM/PM marker.
        /// </summary>
        public const string DEFAULT_DATETIME_FORMAT = "MM/dd/yyyy hh:mm:ss.fff tt";
        public const bool DEFAULT_CASE_SENSITIVE = false;

		private static ManagerContext s_managerContext;

        /// <summary>
        /// Indicates whether time should be shown according to UTC or server time.
        /// If server time is selected all date time offsets are converted to DateTime and that way timezone information is lost.
        /// </summary>
        public bool ShowTimeAsUtc { get; set; }

        /// <summary>
        /// Gets or sets the datetime format string
        /// </summary>
        /// <value>
        /// The format.
        /// </value>
        public string DateTimeFormatString { get; set; }

        /// <summary>
        /// Indicates whether filters use case sensitive text comparison
        /// </summary>
        public bool CaseSensitive { get; set; }

       /// <summary>
       /// Indicates whether debug mode is on or off.
       /// </summary>
       public bool IsDebug { get; set; }

	    public static ManagerContext Default
	    {
	        get 
            {
                // Created lazily with defaults and cached; the check is not locked.
                if (s_managerContext == null)
                {
                    s_managerContext = new ManagerContext();
                }
                return s_managerContext;
            }
	    }

        public ManagerContext()
        {
            DateTimeFormatString = DEFAULT_DATETIME_FORMAT;
            ShowTimeAsUtc = DEFAULT_SHOW_TIME_AS_UTC;
            CaseSensitive = DEFAULT_CASE_SENSITIVE;
            IsDebug = false;
        }

        internal string FormatDate(DateTimeOffset dateTimeOffsetValue)
        {
            if (ShowTimeAsUtc)
            {
                // UtcDateTime shifts to UTC: 10:00 +02:00 formats as 08:00.
                var utcTime = dateTimeOffsetValue.UtcDateTime;
                return utcTime.ToString(DateTimeFormatString);
            }

            // DateTime drops the offset and keeps the recorded wall-clock time: 10:00 +02:00
            // formats as 10:00.
            return dateTimeOffsetValue.DateTime.ToString(DateTimeFormatString);
        }

        public string GetDateTimeInfo()
        {
            return string.Format("Date/time format: {0} ({1})", DateTimeFormatString, ShowTimeAsUtc ? "UTC" : "local");
        }
    }
}

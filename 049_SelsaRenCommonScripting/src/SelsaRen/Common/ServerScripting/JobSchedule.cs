using System;
using System.Text;
using System.Data;
using System.Globalization;

namespace SelsaRen.Common.ServerScripting
{
    /// <summary>
    /// Class providing access to scheduling information for a Job
    /// </summary>
    public class JobSchedule
    {
        /// <summary>
        /// Holds one schedule row of a job; values stay at their defaults until Init is called.
        /// </summary>
        bool enabled = false;
        string name = string.Empty;
        int scheduleId = 0;
        /// <summary>
        /// 1900-01-01 is used for dates and times that have not been loaded.
        /// </summary>
        DateTime dateCreated = new DateTime(1900, 1, 1);
        DateTime activeEndDate = new DateTime(1900, 1, 1);
        DateTime activeStartDate = new DateTime(1900, 1, 1);
        /// <summary>
        /// Time-of-day values are kept as DateTime on 1900-01-01, so only the hour, minute and
        /// second are meaningful.
        /// </summary>
        DateTime activeEndTimeOfDay = new DateTime(1900, 1, 1);
        DateTime activeStartTimeOfDay = new DateTime(1900, 1, 1);
        int frequencyRecurrenceFactor = 0;
        RelativeInterval frequencyRelativeInterval;
        FrequencySubDayType frequencySubDay;
        int frequencySubDayInterval = 0;
        int frequencyInterval = 0;
        JobScheduleFrequencyType frequencyType;
        string description;
        string key = string.Empty;

        /// <summary>
        /// Creates new schedule instance
        /// </summary>
        /// <param name="key">Unique identifier for schedule instance</param>
        public JobSchedule(string key)
        {
            // The key starts as the prefix given by the collection; Init adds the schedule name to
            // it.
            this.key = key;
        }

        /// <summary>
        /// Date when job schedule was created
        /// </summary>
        public DateTime DateCreated
        {
            get
            {
                return dateCreated;
            }
        }

        /// <summary>
        /// Specifies name of the schedule.
        /// </summary>
        /// <remarks>
        /// Type of the data is nvarchar.Must be unique for the job on the instance of SQL Server. 
        /// name is nvarchar(128),with no default.
        /// </remarks>
        public string Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Specifies whether the schedule is enabled (value=1) or not (value=0).
        /// </summary>
        /// <remarks>
        /// Type of the data is tinyint. enabled is tinyint, with no default.
        /// </remarks>
        public bool Enabled
        {
            get
            {
                return enabled;
            }
        }

        /// <summary>
        /// ID for the schedule
        /// </summary>
        /// <remarks>
        /// int, with no default.
        /// </remarks>
        public int ScheduleId
        {
            get
            {
                return scheduleId;
            }
        }

        /// <summary>
        /// Specifies the date on which execution of a DTS or an Transact-SQL job step utilizing this schedule may stop. 
        /// The date is formatted yyyyMMdd; if null, there is no end date.
        /// </summary>
        /// <remarks>
        /// Type of the active_end_date data is int. Default is NULL,The date is formatted yyyyMMdd. 
        /// active_end_date is int, with NULL default.
        /// </remarks>
        public DateTime ActiveEndDate
        {
            get
            {
                return activeEndDate;
            }
        }

        /// <summary>
        /// Specifies the date on which execution of a DTS or an Transact-SQL job step utilizing this schedule should begin; 
        /// The date is formatted yyyyMMdd.
        /// </summary>
        /// <remarks>
        /// Type of the active_start_date data is int. Date on which execution of a job step utilizing this schedule may begin. 
        /// The date is formatted yyyyMMdd; it cannot be NULL.
        /// </remarks>
        public DateTime ActiveStartDate
        {
            get
            {
                return activeStartDate;
            }
        }

        /// <summary>
        /// Time on any day between active_start_date and active_end_date that job execution may stop. 
        /// The time is formatted HHmmss (for hours, minutes, seconds), using a 24-hour clock.
        /// </summary>
        /// <remarks>
        /// Type of the active_end_time data is int. 
        ///  Default is NULL,The time is formatted HHmmss (for hours, minutes, seconds), using a 24-hour clock.
        /// active_end_time is int, with NULL default.
        /// </remarks>
        public DateTime ActiveEndTimeOfDay
        {
            get
            {
                return activeEndTimeOfDay;
            }
        }

        /// <summary>
        /// Time on any day between active_start_date and active_end_date that job execution may begin. 
        /// The time is formatted HHmmss, using a 24-hour clock.
        /// </summary>
        /// <remarks>
        /// Type of the active_start_time data is int. 
        ///  The default value is 000000, mean 12:00:00AM.
        /// active_start_time is int, default value is (000000).
        /// </remarks>
        public DateTime ActiveStartTimeOfDay
        {
            get
            {
                return activeStartTimeOfDay;
            }
        }

        /// <summary>
        /// Specifies, in conjunction with freq_type, the number of weeks or months between 
        /// the scheduled execution of a job using this schedule. 
        /// freq_recurrence_factor is only used if freq_type is set to ActionType.Weekly, ActionType.Monthly,ActionType.MonthlyRelative
        /// </summary>
        /// <remarks>
        /// Type of the freq_recurrence_factor data is int,The number must be a positive integer. 
        /// The default is 0. The sprocedure ignores this number if it is used incorrectly.
        /// freq_recurrence_factor is int, with 0 default.
        /// </remarks>
        public int FrequencyRecurrenceFactor
        {
            get
            {
                return frequencyRecurrenceFactor;
            }
        }

        /// <summary>
        /// Is one of the weeks in a month on which a job is to be run. 
        /// freq_relative_interval is used only if freq_type is set to monthly relative.
        /// </summary>
        /// <remarks>
        /// Type of the freq_relative_interval data is int.
        /// </remarks>
        public RelativeInterval FrequencyRelativeInterval
        {
            get
            {
                return frequencyRelativeInterval;
            }
        }

        /// <summary>
        /// Specifies the units for freq_subday_interval. 
        /// FrequencySubDayType is used only if freq_type is set to ActionType.Daily. For other values of freq_type, this value is ignored.
        /// </summary>
        /// <remarks>
        /// Type of the freq_subday_type data is int,The default is 0,If freq_subday_type is set to "1",
        /// the subday_interval is repeated only at the time defined as the job schedule start time.
        /// freq_subday_type is int, with no default.
        /// </remarks>
        public FrequencySubDayType FrequencySubDay
        {
            get
            {
                return frequencySubDay;
            }
        }

        /// <summary>
        /// Number of freq_subday_type periods to occur between each scheduled execution of a job. 
        /// freq_subday_interval is used only if freq_type is set to ActionType.Daily. For other values of freq_type, this value is ignored.
        /// </summary>
        /// <remarks>
        /// Type of the freq_subday_interval data is int,The default is 0. 
        /// freq_subday_interval is int, with no default.
        /// </remarks>
        public int FrequencySubDayInterval
        {
            get
            {
                return frequencySubDayInterval;
            }
        }

        /// <summary>
        /// Specifies the days that a job is executed. How it is used depends on the value of freq_type. 
        /// freq_interval is used only if freq_type is set to one of the values: FrequencyType.Daily, FrequencyType.Weekly, FrequencyType.Monthly.
        /// </summary>
        /// <remarks>
        /// Type of the freq_interval data is int,The default is 0,if freq_type is FrequencyType.Weekly,
        /// interval must be one or more of the following: 1 (Sunday), 2 (Monday), 4 (Tuesday), 8 (Wednesday), 16 (Thursday), 32 (Friday), 64 (Saturday).
        /// For example, to specify a schedule that executes on Monday, Wednesday, and Friday 
        /// any week that the schedule is valid, freq_interval would be 42 (2+8+32). 
        /// freq_interval is int, with 0 default.
        /// </remarks>
        public int FrequencyInterval
        {
            get
            {
                return frequencyInterval;
            }
        }

        /// <summary>
        /// Value indicating how frequently the job executes
        /// </summary>
        /// <remarks>
        /// Type of the freq_type data is int. freq_type must be one of the following values: 
        /// 1 (once),
        /// FrequencyType.Daily,
        /// FrequencyType.Weekly,
        /// FrequencyType.Monthly,
        /// FrequencyType.MonthlyRelative,
        /// FrequencyType.AutoStart (Executes job when Microsoft SQL ServerAgent service starts).
        /// The default is 1. 
        /// freq_type is int, with 1 default.
        /// </remarks>
        public JobScheduleFrequencyType FrequencyType
        {
            get
            {
                return frequencyType;
            }
        }

        /// <summary>
        /// Description of schedule
        /// </summary>
        /// <remarks>Type of the description data is nvarchar. description is nvarchar(512), with NULL default.
        /// </remarks>
        public string Description
        {
            get
            {
                return description;
            }
        }

        /// <summary>
        /// Unique identifier of job
        /// </summary>
        public string Key
        {
            get
            {
                return key;
            }

        }

        /// <summary>
        /// Reads one schedule row. Unlike JobHistory.Init, nothing is caught here, so a missing
        /// column or a null or non-int value throws up to the caller.
        /// </summary>
        internal bool Init(DataRow row)
        {
            dateCreated = (DateTime)row["date_created"];
            name = row["schedule_name"].ToString();
            // The column has to hold a boxed int; any non-zero value means enabled.
            enabled = ((int)row["Enabled"] != 0) ? true : false;
            scheduleId = (int)row["schedule_id"];
            // Only the date part is used, so midnight ("000000") is supplied for the time.
            activeEndDate = SelsaRen.Common.Scripting.Metadata.MetadataLoader.GetDateTime(row["active_end_date"].ToString(), "000000");
            activeStartDate = SelsaRen.Common.Scripting.Metadata.MetadataLoader.GetDateTime(row["active_start_date"].ToString(), "000000");
            // Only the time part is used, so a fixed date is supplied; an active_start_time of
            // 83000 becomes 08:30:00 on 1900-01-01.
            activeEndTimeOfDay = SelsaRen.Common.Scripting.Metadata.MetadataLoader.GetDateTime("19000101", row["active_end_time"].ToString());
            activeStartTimeOfDay = SelsaRen.Common.Scripting.Metadata.MetadataLoader.GetDateTime("19000101", row["active_start_time"].ToString());
            frequencyRecurrenceFactor = (int)row["freq_recurrence_factor"];
            // Enum casts are not checked, so values with no matching member are kept as they are.
            frequencyRelativeInterval = (RelativeInterval)(int)row["freq_relative_interval"];
            frequencySubDay = (FrequencySubDayType)(int)row["freq_subday_type"];
            frequencySubDayInterval = (int)row["freq_subday_interval"];
            frequencyInterval = (int)row["freq_interval"];
            frequencyType = (JobScheduleFrequencyType)(int)row["freq_type"];
            description = row["schedule_description"].ToString();
            // The key is appended to, not replaced, so calling Init twice on one instance repeats
            // the name in the key, for example "JobSchedules.DailyDaily".
            key += name;
            return true;
        }

        /// <summary>
        /// Writes "name: value", or "name: null" for a null value, with invariant culture. No
        /// separator is added, so entries run together.
        /// </summary>
        private static void AddToString(StringBuilder builder, string name, object value)
        {
            if (value == null)
                builder.AppendFormat(CultureInfo.InvariantCulture, "{0}: null", name);
            else
                builder.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1}", name, value);
        }

        /// <summary>
        /// Returns string representation of job schedule instance
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Entries are grouped as identity, active window and then frequency, so related values
            // appear next to each other.
            StringBuilder builder = new StringBuilder();

            AddToString(builder, "Name", name);
            AddToString(builder, "Schedule id", scheduleId);
            AddToString(builder, "Date created", dateCreated);
            AddToString(builder, "Enabled", enabled);
            AddToString(builder, "Description", description);

            AddToString(builder, "Active start date", activeStartDate);
            AddToString(builder, "Active start time of date", activeStartTimeOfDay);
            AddToString(builder, "Active end date", activeEndDate);
            AddToString(builder, "Active end time of day", activeEndTimeOfDay);

            AddToString(builder, "Frequency type", frequencyType);
            AddToString(builder, "Frequency interval", frequencyInterval);
            AddToString(builder, "Frequency recurrence factor", frequencyRecurrenceFactor);
            AddToString(builder, "Frequency relative interval", frequencyRelativeInterval);
            AddToString(builder, "Frequency sub day", frequencySubDay);
            AddToString(builder, "Frequency sub day interval", frequencySubDayInterval);

            return builder.ToString();
        }
    }
}

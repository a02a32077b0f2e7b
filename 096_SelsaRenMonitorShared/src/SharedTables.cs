namespace SelsaRen.Monitor.Shared {
    using SelsaRen.Monitor.Shared;
    using SelsaRen.Monitor.Shared.DotNet;
    using SelsaRen.Monitor.Shared.CRD.Types;
    using SelsaRen.Common.Logging;
    using System;
    using System.Reflection;
    using System.Collections.Generic;
    using System.Linq;
#if NET47
    using System.Runtime.Serialization;
    using System.ComponentModel.DataAnnotations;
#endif

    /// <summary>InstanceDatabaseMeasurementMaintenancePeriod POCO object</summary>
    [Serializable]
#if NET47
    [DataContract]
#endif
    public sealed class MonitorMaintenancePeriod : MonitorPoco<MonitorMaintenancePeriod>, ISource {
        /// <summary>Gets or sets the day of month.</summary>
        /// <value>The day of month.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public int DayOfMonth {
            get;
            set;
        }
        /// <summary>Gets or sets the day of week of month.</summary>
        /// <value>The day of week of month.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public int? DayOfWeekOfMonth {
            get;
            set;
        }

        /// <summary>Gets or sets the description.</summary>
        /// <value>The description.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public string Description {
            get;
            set;
        }
        /// <summary>Gets or sets the end date.</summary>
        /// <value>The end date.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public DateTimeOffset EndDateTime {
            get;
            set;
        }
        /// <summary>Gets or sets the end time.</summary>
        /// <value>The end time.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public DateTimeOffset EndTime {
            get;
            set;
        }
        /// <summary>Gets or sets the frequency interval.</summary>
        /// <value>The frequency interval.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public int FrequencyInterval {
            get { return m_frequencyInterval; }
            set { m_frequencyInterval = value; }
        }
        /// <summary>Gets or sets the frequency type.</summary>
        /// <value>The frequency type.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public FrequencyType FrequencyType {
            get;
            set;
        }
        /// <summary>Gets or sets the identifier.</summary>
        /// <value>The identifier.</value>
#if NET47
        [DataMember]
#endif
        public override Guid Id {
            get;
            set;
        }
        /// <summary>Gets or sets the are monitoring and alerting disabled.</summary>
        /// <value>The are monitoring and alerting disabled.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public bool IsAlertingDisabled {
            get;
            set;
        }
        /// <summary>Gets or sets the is monitoring disabled.</summary>
        /// <value>The is monitoring disabled.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public bool IsMonitoringDisabled {
            get;
            set;
        }
        /// <summary>Gets or sets the maintenance period name.</summary>
        /// <value>The maintenance period name.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public string MaintenancePeriodName {
            get;
            set;
        }
        /// <summary>Gets or sets the type of the schedule.</summary>
        /// <value>The type of the schedule.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public ScheduleType ScheduleType {
            get;
            set;
        }
        /// <summary>Gets or sets the source identifier.</summary>
        /// <value>The source identifier.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public Guid SourceId {
            get;
            set;
        }
        /// <summary>Gets or sets the start date time.</summary>
        /// <value>The start date time.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public DateTimeOffset StartDateTime {
            get;
            set;
        }
        /// <summary>Gets or sets the start time.</summary>
        /// <value>The start time.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public DateTimeOffset StartTime {
            get;
            set;
        }
        /// <summary>Gets or sets the week days.</summary>
        /// <value>The week days.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public DaysOfWeek WeekDays {
            get;
            set;
        }
        /// <summary>Gets or sets the week of month.</summary>
        /// <value>The week of month.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public int? WeekOfMonth {
            get;
            set;
        }
        /// <summary>Gets or sets disabled until.</summary>
        /// <value>Disabled until.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public DateTimeOffset DisabledUntil {
            get;
            set;
        }
        /// <summary>
        /// Indicates whether the maintenance period is enabled, i.e. the disabled until time has passed
        /// </summary>
        public bool Enabled {
            get {
                return DateTime.Now > DisabledUntil;
            }
        }
        /// <summary>
        /// Calculate Days To Add
        /// </summary>
        /// <param name="date">Date time</param>
        /// <returns>Days to add</returns>
        public int CalculateDaysToAdd(DateTimeOffset date) {
            int _daysInMonth = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetDaysInMonth(date.Year, date.Month);
            int _weekOfMonth = 1;
            for(int i = 0; i < _daysInMonth; i++) {
                System.DayOfWeek _dayOfWeek = date.AddDays(i).DayOfWeek;
                if(i > 0 && _dayOfWeek == System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek) {
                    _weekOfMonth++;
                }
                if(_weekOfMonth == WeekOfMonth && _dayOfWeek == IntToDayOfWeek(DayOfWeekOfMonth.Value)) {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Calculates the next maintenance period time
        /// </summary>
        /// <param name="currentlyActive">Indicates if the maintenance period is currently active</param>
        /// <returns>Time for the next maintenance period</returns>
        public DateTimeOffset CalculateNextMaintenancePeriodTime(out bool currentlyActive) {
            currentlyActive = false;

            if(ScheduleType == ScheduleType.Once) {
                return CalculateNextOccurenceForOnceScheduleType(ref currentlyActive);
            }
            else {
                if(EndTime.Date != DateTime.MinValue) {
                    if(DateTimeOffset.Now.Date > EndTime.Date) {
                        return DateTimeOffset.MaxValue;
                    }
                }
            }


            DateTimeOffset _now = DateTimeOffset.Now;
            DateTimeOffset _startTime = new DateTimeOffset(_now.Year, _now.Month, _now.Day, StartTime.Hour, StartTime.Minute, StartTime.Second, StartTime.Offset);

            switch(this.FrequencyType) {
            case FrequencyType.Daily:
                return CalculateNextDailyOccurrence(_startTime, ref currentlyActive);
            case FrequencyType.Weekly:
                return CalculateNextWeeklyOccurrence(_startTime, ref currentlyActive);
            default:
                if(WeekOfMonth.HasValue && DayOfWeekOfMonth.HasValue) {
                    return CalculateNextMonthlyOccurrenceForWeekOfMonth(_startTime, ref currentlyActive);
                }
                else {
                    return CalculateNextMonthlyOccurrence(_startTime, ref currentlyActive);
                }
            }
        }
        /// <summary>
        /// Calculate Next Monthly Occurrence For Week Of Month
        /// </summary>
        /// <param name="startDateTime">Start Date Time</param>
        /// <param name="currentlyActive">Inidcates if the maintenance period is currently active</param>
        /// <returns>Date Time</returns>
        public DateTimeOffset CalculateNextMonthlyOccurrenceForWeekOfMonth(DateTimeOffset startDateTime, ref bool currentlyActive) {
            DateTimeOffset _now = DateTimeOffset.Now;
            DateTimeOffset _startTime = DateTimeOffset.Now;
            _startTime = new DateTimeOffset(_startTime.AddMonths(FrequencyInterval).Year, _startTime.AddMonths(FrequencyInterval).Month, 1,
                                                                    StartTime.Hour, StartTime.Minute, StartTime.Second, StartTime.Offset);
                                                
            int _daysToAdd = CalculateDaysToAdd(_startTime);

            if(_daysToAdd != -1) {
                _startTime = _startTime.AddDays(_daysToAdd);
            }
            if(StartTime.Date <= _now.Date) {
                if(_now.DayOfWeek == IntToDayOfWeek(DayOfWeekOfMonth.Value) && GetWeekOfMonth(_now.DateTime) == WeekOfMonth) {
                    currentlyActive = IsCurrentlyActive(_now, startDateTime);
                }
            }
            if(EndTime.Date != DateTime.MinValue) {
                if(EndTime.Date <= _startTime.Date) {
                    return DateTimeOffset.MaxValue;
                }
            }
            return _startTime;
        }
        /// <summary>
        /// Get Week Of Month
        /// </summary>
        /// <param name="time">Date time</param>
        /// <returns>Week of month</returns>
        public int GetWeekOfMonth(DateTime time) {
            DateTime first = new DateTime(time.Year, time.Month, 1);

            return System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(time, System.Globalization.CalendarWeekRule.FirstDay,
                DayOfWeek.Monday) - System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(first, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday) + 1;
        }
        /// <summary>
        /// Int To Day Of Week
        /// </summary>
        /// <param name="value">Int</param>
        /// <returns>Day Of Week</returns>
        public DayOfWeek IntToDayOfWeek(int value) {
            switch(value) {
            case 1:
                return DayOfWeek.Monday;
            case 2:
                return DayOfWeek.Tuesday;
            case 3:
                return DayOfWeek.Wednesday;
            case 4:
                return DayOfWeek.Thursday;
            case 5:
                return DayOfWeek.Friday;
            case 6:
                return DayOfWeek.Saturday;
            case 7:
                return DayOfWeek.Sunday;
            default:
                return DayOfWeek.Monday;
            }
        }
        /// <summary>
        /// If the maintenance period is currently active
        /// </summary>
        /// <returns>True/False</returns>
        public bool IsCurrentlyActive() {
            bool _isCurrentlyActive = false;
            CalculateNextMaintenancePeriodTime(out _isCurrentlyActive);

            return _isCurrentlyActive;
        }
        /// <summary>
        /// If the maintenance period is currently active
        /// </summary>
        /// <param name="now">Now Date Time</param>
        /// <param name="startDateTime">Start Date Time</param>
        /// <returns>True/False</returns>
        public bool IsCurrentlyActive(DateTimeOffset now, DateTimeOffset startDateTime) {
            DateTimeOffset _endTime = new DateTimeOffset(now.Year, now.Month, now.Day, EndTime.Hour, EndTime.Minute, EndTime.Second, EndTime.Offset);
            if(startDateTime <= now && EndTime.Date == DateTime.MinValue && _endTime >= now ||
              (startDateTime <= now) && EndTime.Date != DateTime.MinValue && _endTime >= now && 
               EndTime.Date >= now.Date) {
                return true;
            }
            else {
                return false;
            }
        }
        /// <summary>
        /// String Day Of Week To Int
        /// </summary>
        /// <param name="value">Day Of Week</param>
        /// <returns>Int</returns>
        public static int StringDayOfWeekToInt(string value) {
            switch(value) {
            case "Monday":
                return 1;
            case "Tuesday":
                return 2;
            case "Wednesday":
                return 3;
            case "Thursday":
                return 4;
            case "Friday":
                return 5;
            case "Saturday":
                return 6;
            case "Sunday":
                return 7;
            default:
                return 1;
            }
        }
        /// <summary>
        /// Calculate Next Daily Occurrence
        /// </summary>
        /// <param name="startDateTime">Start Date Time</param>
        /// <param name="currentlyActive">Inidcates if the maintenance period is currently active</param>
        /// <returns>Date Time</returns>
        private DateTimeOffset CalculateNextDailyOccurrence(DateTimeOffset startDateTime, ref bool currentlyActive) {
            DateTimeOffset _now = DateTimeOffset.Now;
            DateTimeOffset _startTime = _now.AddDays(FrequencyInterval);
            _startTime = new DateTimeOffset(_startTime.Year, _startTime.Month, _startTime.Day, StartTime.Hour, StartTime.Minute, StartTime.Second, StartTime.Offset);

            if(StartTime.Date <= _now.Date) {
                currentlyActive = IsCurrentlyActive(_now, startDateTime);
            }

            if(EndTime.Date != DateTime.MinValue) {
                if(EndTime.Date <= _startTime.Date) {
                    return DateTimeOffset.MaxValue;
                }
            }
            return _startTime;
        }
        /// <summary>
        /// Calculate Next Monthly Occurrence
        /// </summary>
        /// <param name="startDateTime">Start Date Time</param>
        /// <param name="currentlyActive">Inidcates if the maintenance period is currently active</param>
        /// <returns>Date Time</returns>
        private DateTimeOffset CalculateNextMonthlyOccurrence(DateTimeOffset startDateTime, ref bool currentlyActive) {
            DateTimeOffset _now = DateTimeOffset.Now;
            DateTimeOffset _startTime = DateTimeOffset.Now;
            DateTimeOffset _month = _startTime.AddMonths(FrequencyInterval);
            _startTime = new DateTimeOffset(_month.Year, _month.Month,
                                                                        Math.Min(DayOfMonth, DateTime.DaysInMonth(_month.Year, _month.Month)),
                                                                        StartTime.Hour, StartTime.Minute, StartTime.Second, StartTime.Offset);
           
            if(StartTime.Date <= _now.Date) {
                if(_now.Date.Day == DayOfMonth) {
                    currentlyActive = IsCurrentlyActive(_now, startDateTime);
                }
            }
            if(EndTime.Date != DateTime.MinValue) {
                if(EndTime.Date <= _startTime.Date) {
                    return DateTimeOffset.MaxValue;
                }
            }
            return _startTime;
        }
        /// <summary>
        /// Calculate Next Occurence For Once Schedule Type
        /// </summary>
        /// <param name="currentlyActive">Inidcates if the maintenance period is currently active</param>
        /// <returns>Date Time</returns>
        private DateTimeOffset CalculateNextOccurenceForOnceScheduleType(ref bool currentlyActive) {
            DateTimeOffset _now = DateTimeOffset.Now;
            if(EndDateTime >= _now) {
                if(StartDateTime > _now) {
                    //not currently active because StartDateTime not reached
                    return StartDateTime;
                }
                else if((EndDateTime - _now).TotalMilliseconds > 0) {
                    currentlyActive = true;
                }
            }

            return DateTimeOffset.MaxValue;
        }
        /// <summary>
        /// Calculate Next Weekly Occurrence
        /// </summary>
        /// <param name="startDateTime">Start Date Time</param>
        /// <param name="currentlyActive">Inidcates if the maintenance period is currently active</param>
        /// <returns>Date Time</returns>
        private DateTimeOffset CalculateNextWeeklyOccurrence(DateTimeOffset startDateTime, ref bool currentlyActive) {
            
            List<string> _daysOfWeekList = PopulateDaysOfWeekList(WeekDays);

            if(_daysOfWeekList.Count == 0) {
                return DateTimeOffset.MaxValue;
            }

            DateTimeOffset _now = DateTimeOffset.Now;
            DateTimeOffset _startTime = DateTimeOffset.Now;

            int _nowDay = StringDayOfWeekToInt(_now.DayOfWeek.ToString());
            List<int> _scheduledDays = _daysOfWeekList.Select(d => StringDayOfWeekToInt(d)).ToList();
            int _startDay = _scheduledDays.Any(d => d >= _nowDay) ? _scheduledDays.Where(d => d >= _nowDay).Min() : _scheduledDays.Min();
            int _daysToAdd = 0;

            if(_nowDay < _startDay) {
                _daysToAdd = _startDay - _nowDay;
            }
            if(_nowDay > _startDay) {
                _daysToAdd = 7 - (_nowDay - _startDay);
            }

            _startTime = _startTime.AddDays(7 * (FrequencyInterval - 1) + _daysToAdd);
            _startTime = new DateTimeOffset(_startTime.Year, _startTime.Month, _startTime.Day, StartTime.Hour, StartTime.Minute, StartTime.Second, StartTime.Offset);

            if(StartTime.Date <= _now.Date) {
                if(_daysOfWeekList.Contains(_now.DayOfWeek.ToString())) {
                    currentlyActive = IsCurrentlyActive(_now, startDateTime);
                }
            }
            
            if(EndTime.Date != DateTime.MinValue) {
                if(EndTime.Date <= _startTime.Date) {
                    return DateTimeOffset.MaxValue;
                }
            }

            return _startTime;
        }
        /// <summary>
        /// Get all matched elements from the bit mask
        /// </summary>
        /// <param name="weekDays">DaysOfWeek bit mask</param>
        /// <returns>List of matched elements</returns>
        public static List<string> PopulateDaysOfWeekList(DaysOfWeek weekDays) {
            List<string> _daysOfWeeksList = new List<string>();
            foreach(DaysOfWeek _enum in Enum.GetValues(typeof(DaysOfWeek))
                .OfType<DaysOfWeek>()
                .Where(_enumValue => _enumValue != DaysOfWeek.None
                                && weekDays.HasFlag(_enumValue))) {
                _daysOfWeeksList.Add($"{_enum}");
            }
            return _daysOfWeeksList;
        }
        private int m_frequencyInterval = 1;
        /// <summary>Constructor</summary>
        public MonitorMaintenancePeriod() {
        }
        /// <summary>The table name</summary>
        /// <value>The name of the database table that instances of this object type map to.</value>
        public static string TABLE_NAME = "SelsaRen.MonitorMaintenancePeriods";
    }

    /// <summary>MeasuredValue POCO object</summary>
    [Serializable]
#if NET47
    [DataContract]
#endif
    public sealed class MonitorMeasuredValue : MonitorPoco<MonitorMeasuredValue> {
        /// <summary>Gets or sets the identifier.</summary>
        /// <value>The identifier.</value>
#if NET47
        [DataMember]
#endif
        public override Guid Id {
            get;
            set;
        }
        /// <summary>Gets or sets the source identifier.</summary>
        /// <value>The source identifier.</value>
#if NET47
        [DataMember]
#endif
        public Guid SourceId {
            get;
            set;
        }
        /// <summary>Gets or sets the measurement identifier i.e. MonitorMeasurement.Id</summary>
        /// <value>The measurement identifier.</value>
#if NET47
        [DataMember]
#endif
        public Guid MeasurementId {
            get;
            set;
        }
        /// <summary>Gets or sets the wait type identifier.</summary>
        /// <value>The wait type identifier.</value>
#if NET47
        [DataMember]
#endif
        public Guid? WaitTypeId {
            get;
            set;
        }
        /// <summary>Gets or sets the value.</summary>
        /// <value>The value.</value>
#if NET47
        [DataMember]
#endif
        public double? Value {
            get;
            set;
        }
        /// <summary>Gets or sets the meashured at.</summary>
        /// <value>The meashured at.</value>
#if NET47
        [DataMember]
#endif
        public DateTimeOffset MeasuredAt {
            get;
            set;
        }
        /// <summary>Gets or sets the value changed.</summary>
        /// <value>The value changed.</value>
        public bool ValueChanged {
            get;
            set;
        }
        /// <summary>Constructor</summary>
        public MonitorMeasuredValue() {
        }
        /// <summary>The table name</summary>
        public static string TABLE_NAME = "SelsaRen.MonitorMeasuredValues";
    }
    /// <summary>MonitorMeasurement POCO object</summary>
    [Serializable]
#if NET47
    [DataContract]
#endif
    public sealed class MonitorMeasurement : MonitorPoco<MonitorMeasurement>, IMonitorType
    {
        /// <summary>Gets or sets the identifier. This is the identifier for the measurement.</summary>
        /// <value>The identifier.</value>
#if NET47
        [DataMember]
#endif
        public override Guid Id { get; set; }
        /// <summary>Gets or sets the measurement type.</summary>
        /// <value>The measurement type.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public MeasurementType Type { get; set; }
        /// <summary>Gets or sets the measurement group.</summary>
        /// <value>The measurement group.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public MeasurementGroup Group { get; set; }
        /// <summary>Gets or sets the measurement name. name</summary>
        /// <value>The measurement name.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public string Name { get; set; }
        /// <summary>Gets or sets the caption for the measurement. caption</summary>
        /// <value>The caption for the measurement.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public string Caption { get; set; }
        /// <summary>Gets or sets the description for the measurement. description</summary>
        /// <value>The description for the measurement.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public string Description { get; set; }
        /// <summary>Gets or sets the tag for the measurement. tag</summary>
        /// <value>The tag for the measurement.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public string Tag { get; set; }
        /// <summary>Gets or sets the unit of measurement. unitOfMeasurement</summary>
        /// <value>The unit of measurement.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public string UnitOfMeasurement { get; set; }
        /// <summary>Gets or sets a value indicating whether the measurement is simple. isSimple</summary>
        /// <value><c>true</c> if the measurement is simple; otherwise, <c>false</c>.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public bool IsSimple { get; set; }
        /// <summary>Gets or sets a value indicating whether the rule triggers alert. triggersAlert</summary>
        /// <value><c>true</c> if the rule triggers alert; otherwise, <c>false</c>.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public bool TriggersAlert { get; set; }
        /// <summary>Gets or sets a value indicating whether the rule is enabled. enabledByDefault</summary>
        /// <value><c>true</c> if the rule is enabled; otherwise, <c>false</c>.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public bool AlertEnabled { get; set; }
        /// <summary>Gets or sets the alert operator. alertOperator</summary>
        /// <value>The alert operator.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public char AlertOperator { get; set; }
        /// <summary>Gets or sets the alert threshold counter. alertThresholdCounter</summary>
        /// <value>The alert threshold counter.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public int AlertThresholdCounter { get; set; }
        /// <summary>Gets or sets the alert threshold value. alertThresholdValueLow</summary>
        /// <value>The alert threshold value.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public double? AlertThresholdValueLow { get; set; }
        /// <summary>Gets or sets the alert threshold value. alertThresholdValueMedium</summary>
        /// <value>The alert threshold value.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public double? AlertThresholdValueMedium { get; set; }
        /// <summary>Gets or sets the alert threshold value. alertThresholdValueHigh</summary>
        /// <value>The alert threshold value.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public double? AlertThresholdValueHigh { get; set; }
        /// <summary>Gets or sets the default period. defaultPeriod</summary>
        /// <value>The default period.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public long DefaultPeriod { get; set; }
        /// <summary>Gets or sets the type of the return. returnType</summary>
        /// <value>The type of the return.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public MeasurementReturnType ReturnType { get; set; }
        /// <summary>Gets or sets the settings. settings</summary>
        /// <value>The settings.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public MeasurementSettings Settings { get; set; }
        /// <summary>Gets or sets a value indicating whether this instance is custom.</summary>
        /// <value><c>true</c> if this instance is custom; otherwise, <c>false</c>.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public bool IsCustom { get; set; }
        /// <summary>Gets or sets a value indicating whether this instance use percent scale.</summary>
        /// <value><c>true</c> if [use percent scale]; otherwise, <c>false</c>.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public bool UsePercentScale { get; set; }
        /// <summary>Gets or sets a value indicating whether this instance is using automatic anomaly detection baseline</summary>
        /// <value><c>true</c> if alerting uses baselines; otherwise, <c>false</c>.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public bool AlertUsingBaselines { get; set; }

        /// <summary>
        /// Indicates if this instance is cumulative.
        /// </summary>
        /// <value>True if this instance is cumulative.</value>
        public bool IsCumulative {
            get { return Settings.HasFlag(MeasurementSettings.IsCumulative); }
        }
        /// <summary>
        /// Indicates if this instance is status metric.
        /// </summary>
        /// <value>True if this instance is status metric.</value>
        public bool IsStatusMetric {
            get { return Settings.HasFlag(MeasurementSettings.IsStatusMetric); }
        }
        /// <summary>
        /// Indicates if this instance is whole number.
        /// </summary>
        /// <value>True if this instance is whole number.</value>
        public bool IsWholeNumber {
            get { return Settings.HasFlag(MeasurementSettings.IsWholeNumber); }
        }
        /// <summary>
        /// Indicates if this instance is execution time.
        /// </summary>
        /// <value>True if this instance is execution time.</value>
        public bool IsExecutionTime {
            get { return Settings.HasFlag(MeasurementSettings.IsExecutionTime); }
        }
        /// <summary>
        /// Indicates if this instance has multiple instances.
        /// </summary>
        /// <value>True if this instance has multiple instances.</value>
        public bool HasMultipleInstances {
            get { return Settings.HasFlag(MeasurementSettings.HasMultipleInstances); }
        }
        /// <summary>
        /// Indicates if this instance is cumulative and whole number.
        /// </summary>
        /// <value>True if this instance is cumulative and whole number.</value>
        public bool IsCumulativeAndWholeNumber {
            get { return Settings.HasFlag(MeasurementSettings.IsCumulative | MeasurementSettings.IsWholeNumber); }
        }
	   /// <summary>
        /// Indicates if this instance is not applicable to Azure.
        /// </summary>
        /// <value>True if this instance is not applicable to Azure.</value>
        public bool IsNotAzure {
            get { return Settings.HasFlag(MeasurementSettings.IsNotAzure); }
        }

        /// <summary>Constructor</summary>
        public MonitorMeasurement() { }
        /// <summary>The table name</summary>
        public static string TABLE_NAME = "SelsaRen.MonitorMeasurements";
    }

    /// <summary>MonitorMeasurementConfig POCO Object</summary>
    [Serializable]
#if NET47
    [DataContract]
#endif
    public class MonitorMeasurementConfig : MonitorPoco<MonitorMeasurementConfig>, IEnabled, ISource, IMeasurment {
        /// <summary>Gets or sets the identifier. This is the identifier for the metric rule. id</summary>
        /// <value>The identifier.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public override Guid Id { get; set; }
        /// <summary>Gets or sets the source identifier.</summary>
        /// <value>The source identifier.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public Guid SourceId { get; set; }
        /// <summary>Gets or sets the measurement identifier id</summary>
        /// <value>The measurement identifier.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public Guid MeasurementId { get; set; }
        /// <summary>Gets or sets the alert operator. alertOperator</summary>
        /// <value>The alert operator.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public char AlertOperator { get; set; }
        /// <summary>Gets or sets the alert threshold counter. alertThresholdCounter</summary>
        /// <value>The alert threshold counter.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public virtual int AlertThresholdCounter { get; set; }
        /// <summary>Gets or sets the period. period</summary>
        /// <value>The period.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public virtual long Period { get; set; }
        /// <summary>Gets or sets a value indicating whether the rule is enabled. enabled</summary>
        /// <value><c>true</c> if the rule is enabled; otherwise, <c>false</c>.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public virtual bool AlertEnabled { get; set; }
        /// <summary>Gets or sets the alert threshold value. alertThresholdValueLow</summary>
        /// <value>The alert threshold value.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public virtual double? AlertThresholdValueLow { get; set; }
        /// <summary>Gets or sets the alert threshold value. alertThresholdValueMedium</summary>
        /// <value>The alert threshold value.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public virtual double? AlertThresholdValueMedium { get; set; }
        /// <summary>Gets or sets the alert threshold value. alertThresholdValueHigh</summary>
        /// <value>The alert threshold value.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public virtual double? AlertThresholdValueHigh { get; set; }

        /// <summary>
        /// Implements IEnabled i.e.
        /// </summary>
        /// <value>Enabled.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public virtual bool Enabled { get; set; }
        /// <summary>Gets or sets a value indicating whether this <see cref="MonitorMeasurementConfig"/> is config.</summary>
        /// <value><c>true</c> if config; otherwise, <c>false</c>.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public bool Config { get; set; }
        /// <summary>Gets or sets the alert action profile identifier.</summary>
        /// <value>The alert action profile identifier.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public Guid? AlertActionProfileId { get; set; }
        /// <summary>Gets or sets a value indicating whether alerting uses baselines.</summary>
        /// <value><c>true</c> if alerting uses baselines; otherwise, <c>false</c>.</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public bool AlertUsingBaselines { get; set; }
        /// <summary>Gets or sets the json string that represents <see cref="ConfigOptions"/></summary>
        /// <value>string json representation of the config options</value>
#if NET47
        [DataMember]
#endif
        [Updatable]
        public string JsonOptions {
            get {
                if(m_configOptions != null) {                
                    m_jsonOptions = m_configOptions.ToJson<ConfigOptions>();
                }

                return m_jsonOptions;
            }
            set {
                m_jsonOptions = value;                                
                m_configOptions = null;
            }
        }
        /// <summary>
        /// Get the type of options
        /// </summary>
        /// <returns>The object representing the options</returns>
        public T Options<T>() where T : ConfigOptions {
            if(m_configOptions == null) {
                m_configOptions = m_jsonOptions.FromJson<T>();
            }

            return m_configOptions as T;
        }
        /// <summary>Constructor</summary>
        public MonitorMeasurementConfig() { }
        /// <summary>The table name</summary>
        public static string TABLE_NAME = "[SelsaRen].[MonitorMeasurementConfigs]";

        private string m_jsonOptions;

        /// <summary>
        /// Backing field to the <see cref="ConfigOptions"/> that will be sort per demand.
        /// This object can't be serialized by the datacontractjsonserializer
        /// in the repositories, and is not a part of the measurement config entity
        /// in the database so it must be excluded
        /// </summary>
        /// <value><see cref="ConfigOptions"/></value>
        ConfigOptions m_configOptions;
    }

    /// <summary>
    /// Base class for Config Options
    /// </summary>
    public class ConfigOptions {
    }

    public class DeadlockConfigOptions : ConfigOptions {
        public DeadlockMeasurementEvent Event {
            get; set;
        }
    }


    /// <summary>
    /// Plain Old CLR Object base class
    /// </summary>
    [Serializable]
#if NET47
    [DataContract]
#endif
    public abstract class MonitorPoco<ConcretePocoType> : IIdentifier where ConcretePocoType : class
    {
        /// <summary>Gets the identifier.</summary>
        /// <value>The identifier.</value>
#if NET47
        [DataMember]
#endif
        public abstract Guid Id { get; set; }
        /// <summary>
        /// Overrides Object.Equals
        /// </summary>
        /// <param name="rhs">compared object</param>
        /// <returns>bool</returns>
        public override bool Equals(object rhs)
        {
            if(ReferenceEquals(this, rhs)) {
                return true;
            }

            var lhsMonitorPoco = this as MonitorPoco<ConcretePocoType>;
            var rhsMonitorPoco = rhs as MonitorPoco<ConcretePocoType>;

            if(lhsMonitorPoco == null || rhsMonitorPoco == null) {
                if(lhsMonitorPoco == null && rhsMonitorPoco == null) {
                    return true;
                }

                return false;
            }

            if(lhsMonitorPoco.Id == lhsMonitorPoco.Id) {
                // compare the cached properties of the concrete type through reflection
                if(PocoTableNameResolver.s_typeProperties.ContainsKey(typeof(ConcretePocoType))) {
                    PropertyInfo[] _props = PocoTableNameResolver.s_typeProperties[typeof(ConcretePocoType)];
                    if(_props.IsNullOrEmpty()) {
                        Logger.Error("trying to compare unexisting poco type :{0}", typeof(ConcretePocoType));
                        return false;
                    }

                    foreach(PropertyInfo prop in _props) {
                        object lhsV = prop.GetValue(lhsMonitorPoco);
                        object rhsV = prop.GetValue(rhsMonitorPoco);
                        if(lhsV != null && !lhsV.Equals(rhsV)) {
                            return false;
                        }
                        else if(lhsV == null && rhsV != null) {
                            return false;
                        }
                    }
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Overrides Object.GetHashCode
        /// </summary>
        /// <returns>int</returns>
        public override int GetHashCode() => Id.GetHashCode();
    }
    /// <summary>QueryPlan POCO object</summary>
    [Serializable]
#if NET47
    [DataContract]
#endif
    public class MonitorQueryPlan : MonitorPoco<MonitorQueryPlan> {
        /// <summary>Gets or sets the identifier.</summary>
        /// <value>The identifier.</value>
#if NET47
        [DataMember]
#endif
        public override Guid Id { get; set; }
        /// <summary>Gets or sets the source identifier.</summary>
        /// <value>The source identifier.</value>
#if NET47
        [DataMember]
#endif
        public Guid SourceId { get; set; }
        /// <summary>Gets or sets the query plan handle. planHandle</summary>
        /// <value>The query plan handle.</value>
#if NET47
        [DataMember]
#endif
        public byte[] PlanHandle { get; set; }
        /// <summary>Gets or sets the plan XML definition.</summary>
        /// <value>The plan XML definition.</value>
#if NET47
        [DataMember]
#endif
        public string PlanXml { get; set; }
        /// <summary>Constructor</summary>
        public MonitorQueryPlan() { }
        /// <summary>The table name</summary>
        public static string TABLE_NAME = "SelsaRen.MonitorQueryPlans";
    }
    /// <summary>QueryText POCO object</summary>
    [Serializable]
#if NET47
    [DataContract]
#endif
    public class MonitorQueryText : MonitorPoco<MonitorQueryText> {
        /// <summary>Gets or sets the identifier.</summary>
        /// <value>The identifier.</value>
#if NET47
        [DataMember]
#endif
        public override Guid Id { get; set; }
        /// <summary>Gets or sets the source identifier.</summary>
        /// <value>The source identifier.</value>
#if NET47
        [DataMember]
#endif
        public Guid SourceId { get; set; }
        /// <summary>Gets or sets the SQL handle. sqlHandle</summary>
        /// <value>The SQL handle.</value>
#if NET47
        [DataMember]
#endif
        public byte[] SqlHandle { get; set; }
        /// <summary>Gets or sets the SQL text. sqlText</summary>
        /// <value>The SQL text.</value>
#if NET47
        [DataMember]
#endif
        public string SqlText { get; set; }
        ///<summary>Gets or sets the query name</summary>
        /// <value>The query name</value>
#if NET47
        [DataMember]
#endif
        public string QueryName {
            get; set;
        }
        /// <summary>Gets or sets a value indicating whether this query is enabled</summary>
        /// <value><c>true</c> if the query is enabled; otherwise, <c>false</c>.</value>
#if NET47
        [DataMember]
#endif
        public bool Enabled { get; set; }
        /// <summary>Constructor</summary>
        public MonitorQueryText() { }
        /// <summary>The table name</summary>
        public static string TABLE_NAME = "SelsaRen.MonitorQueryTexts";
    }
    /// <summary> A poco for replacing unchached output provided by dm_exec_query_stats </summary>
    [Serializable]
#if NET47
    [DataContract]
#endif
    public class MonitorQueryValue : MonitorPoco<MonitorQueryValue> {
        /// <summary>Gets or sets the local identifier. local_id</summary>
        /// <value>The local identifier.</value>
#if NET47
        [DataMember]
#endif
        public string LocalId { get; set; }
        /// <summary>Gets or sets the query text. query_text</summary>
        /// <value>The query text.</value>
#if NET47
        [DataMember]
#endif
        public string QueryText { get; set; }
        /// <summary>Gets or sets the name of the database. database_name</summary>
        /// <value>The name of the database.</value>
#if NET47
        [DataMember]
#endif
        public string DatabaseName { get; set; }
        /// <summary>Gets or sets the execution count. execution_count</summary>
        /// <value>The execution count.</value>
#if NET47
        [DataMember]
#endif
        public long ExecutionCount { get; set; }
        /// <summary>Gets or sets the total CPU time. total_cpu_time</summary>
        /// <value>The total CPU time.</value>
#if NET47
        [DataMember]
#endif
        public long TotalCPUTime { get; set; }
        /// <summary>Gets or sets the total physical reads. total_physical_reads</summary>
        /// <value>The total physical reads.</value>
#if NET47
        [DataMember]
#endif
        public long TotalPhysicalReads { get; set; }
        /// <summary>Gets or sets the total logical reads. total_logical_reads</summary>
        /// <value>The total logical reads.</value>
#if NET47
        [DataMember]
#endif
        public long TotalLogicalReads { get; set; }
        /// <summary>Gets or sets the total logical writes. total_logical_writes</summary>
        /// <value>The total logical writes.</value>
#if NET47
        [DataMember]
#endif
        public long TotalLogicalWrites { get; set; }
        /// <summary>Gets or sets the total duration (in MS). total_duration</summary>
        /// <value>The total duration (in MS).</value>
#if NET47
        [DataMember]
#endif
        public long TotalDuration { get; set; }
        /// <summary>Gets or sets the last execution time. last_execution_time</summary>
        /// <value>The last execution time.</value>
#if NET47
        [DataMember]
#endif
        public DateTime LastExecutionTime { get; set; }
        /// <summary>Gets or sets the query_formatted.</summary>
        /// <value>The query_formatted.</value>
#if NET47
        [DataMember]
#endif
        public string QueryFormatted { get; set; }
        /// <summary>Gets or sets the sql_handle.</summary>
        /// <value>The sql_handle.</value>
#if NET47
        [DataMember]
#endif
        public byte[] SQLHandle { get; set; }
        /// <summary>Gets or sets the plan_handle.</summary>
        /// <value>The plan_handle.</value>
#if NET47
        [DataMember]
#endif
        public string PlanHandle { get; set; }

        /// <summary>Gets the total duration (in MS).</summary>
        /// <value>The total duration (in MS).</value>
        public double TotalDurationMS {
            get {
                return TotalDuration / 1000.0;
            }
        }
        /// <summary>Gets the average CPU time (in MS).</summary>
        /// <value>The average CPU time (in MS).</value>
        public long AvgCPUTime {
            get {
                return TotalCPUTime / ExecutionCount / 1000;
            }
        }
        /// <summary>Gets the average physical reads.</summary>
        /// <value>The average physical reads.</value>
        public long AvgPhysicalReads {
            get {
                return TotalPhysicalReads / ExecutionCount;
            }
        }
        /// <summary>Gets the average logical reads.</summary>
        /// <value>The average logical reads.</value>
        public long AvgLogicalReads {
            get {
                return TotalLogicalReads / ExecutionCount;
            }
        }
        /// <summary>Gets the average logical writes.</summary>
        /// <value>The average logical writes.</value>
        public long AvgLogicalWrites {
            get {
                return TotalLogicalWrites / ExecutionCount;
            }
        }
        /// <summary>Gets the average duration (in MS).</summary>
        /// <value>The average duration (in MS).</value>
        public long AvgDuration {
            get {
                return TotalDuration / ExecutionCount / 1000;
            }
        }
        /// <summary>Gets the average I/O</summary>
        /// <value>The average I/O.</value>
        public double AvgIO {
            get {
                if(TotalDuration == 0) {
                    return 0;
                }

                return ((double)TotalPhysicalReads / (double)TotalDuration) * 1000;
            }
        }
        /// <summary>Gets the query parsed.</summary>
        /// <value>The query text parsed.</value>
        public string QueryTextParsed {
            get {
                string _queryText = QueryText.Replace('\n', ' ').Replace('\r', ' ');
                return _queryText;
            }
        }

        /// <summary>Gets or sets the identifier.</summary>
        /// <value>The identifier.</value>
#if NET47
        [DataMember]
#endif
        public override Guid Id { get; set; } = Guid.NewGuid();
        /// <summary>Constructor</summary>
        public MonitorQueryValue() { }
        /// <summary>The table name</summary>
        public static string TABLE_NAME = "TODO : Fix this";
    }
}

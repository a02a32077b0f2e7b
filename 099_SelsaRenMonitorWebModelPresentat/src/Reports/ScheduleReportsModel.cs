/*
 * Models a scheduled report export and works out its next run. ExecutionTime reads the current
 * local time and branches on FrequencyType, handing weekly schedules to
 * CalculateNextWeeklyOccurence. SendTime reaches XML through the string property SendTimeExport.
 * The view model bundles schedules with dropdown data, and SendReportModel pairs report parameters
 * with an email profile id.
 */
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Web.Model.PresentationModel.Server;
using SelsaRen.Monitor.Web.Model.PresentationModel.Values;
using SelsaRen.Monitor.Web.Model.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Web.Model.PresentationModel.Metrics;
using SelsaRen.Monitor.Crd.Api;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports
{
    [Serializable]
    public class ScheduleReportsModel
    {
        #region Properties

        public Guid? Id { get; set; }

        public string Name { get; set; }
        public List<Guid> SelectedReportIds { get; set; }
        public int SelectedTimePeriodInDays { get; set; }
        public Guid EmailProfileId { get; set; }

        //Schedule Time
        public FrequencyType FrequencyType { get; set; }
        public int DayOfMonth { get; set; }
        public SelsaRen.Monitor.Web.Model.PresentationModel.Server.DayOfWeek DayOfWeekOfMonth { get; set; }
        /// <summary>
        /// XmlSerializer cannot write a DateTimeOffset's value, so SendTime is skipped and the text
        /// form below is written as the SendTime element instead.
        /// </summary>
        [XmlIgnore]
        public DateTimeOffset SendTime { get; set; }
        /// <summary>
        /// The format keeps seven fractional-second digits and the offset, e.g.
        /// 14:30:00.0000000+02:00, and the setter parses it back, so the offset survives a round
        /// trip.
        /// </summary>
        [XmlElement("SendTime")]
        public string SendTimeExport { get { return SendTime.ToString("yyyy-MM-ddTHH:mm:ss.fffffffzzz"); } set { SendTime = DateTimeOffset.Parse(value); } }
        public int FrequencyInterval { get; set; }
        public DaysOfWeek WeekDays { get; set; }
        public WeekOfMonth  WeekOfMonth { get; set; }
        public MonthlyType MonthlyType { get; set; }
        public bool Enabled { get; set; }
        #endregion

        #region Additional Options ViewModels

        public ViewForSelectElement ReportItems { get; set; }

        #endregion

        #region Methods

        // Method should return timestamp of next scheduled export
        public DateTimeOffset ExecutionTime()
        {
            DateTimeOffset current = DateTimeOffset.Now;
            // Daily
            if (FrequencyType == FrequencyType.Daily)
            {
                // Daily runs put the time of day of SendTime onto the current moment through
                // SetTime; FrequencyInterval plays no part here.
                return current.SetTime(SendTime);                
            }
            // Weekly
            if (FrequencyType == FrequencyType.Weekly)
            {
                return CalculateNextWeeklyOccurence(current);                
            }
            // Monthly
            if (FrequencyType == FrequencyType.Monthly)
            {
                // Monthly runs move FrequencyInterval months ahead, then clamp the day: with
                // DayOfMonth 31 and a 30-day target month, DayOfMonth becomes 30 before the date
                // is built.
                DateTimeOffset targetMonth = current.AddMonths(FrequencyInterval);
                DayOfMonth = DayOfMonth > DateTime.DaysInMonth(targetMonth.Year, targetMonth.Month) ? DateTime.DaysInMonth(targetMonth.Year, targetMonth.Month) : DayOfMonth;
                return new DateTimeOffset(targetMonth.Year, targetMonth.Month, DayOfMonth,
                                           SendTime.Hour, SendTime.Minute, SendTime.Second, SendTime.Offset); 
                
            }
            // Any other frequency yields DateTimeOffset.MaxValue as a no-next-run value, as the
            // weekly helper does when no weekdays are set.
            return DateTimeOffset.MaxValue;
        }

        /// <summary>
        /// Picks the nearest selected weekday on or after today, wrapping to next week when none
        /// remain, then adds FrequencyInterval minus one extra weeks. Example: if the day numbers
        /// give today 3 and selections 1 and 5, the offset is 2; with selections 1 and 2 it wraps
        /// to 1 and the offset is 7 - (3 - 1) = 5, so interval 2 gives 12 days. Equal days give
        /// offset 0, meaning today.
        /// </summary>
        private DateTimeOffset CalculateNextWeeklyOccurence(DateTimeOffset current)
        {
            List<string> days = MonitorMaintenancePeriod.PopulateDaysOfWeekList(WeekDays);
            //When this method is called if no days are selected
            if (days.Count == 0) return DateTimeOffset.MaxValue;
            int currentDay = MonitorMaintenancePeriod.StringDayOfWeekToInt(current.DayOfWeek.ToString());
            List<int> scheduledDays = days.Select(d => MonitorMaintenancePeriod.StringDayOfWeekToInt(d)).ToList();
            int firstScheduledDay = scheduledDays.Any(d => d >= currentDay) ? scheduledDays.Where(d => d >= currentDay).Min() : scheduledDays.Min();
            int daysUntilFirstScheduledDay = 0;
            if (currentDay < firstScheduledDay)
            {
                daysUntilFirstScheduledDay = firstScheduledDay - currentDay;
            }
            if(currentDay > firstScheduledDay)
            {
                daysUntilFirstScheduledDay = 7 - (currentDay - firstScheduledDay);
            }
            //This date could still be in the past
            current = current.AddDays(7*(FrequencyInterval - 1) + daysUntilFirstScheduledDay);
            // Unlike the monthly branch, this keeps the current time's offset rather than that of
            // SendTime.
            return new DateTimeOffset(current.Year, current.Month, current.Day, SendTime.Hour, SendTime.Minute,SendTime.Second, current.Offset);
        }


        #endregion


    }

    public class ScheduleReportsViewModel
    {
        /// <summary>
        /// Starts every list empty so views can enumerate or add to them without null checks.
        /// </summary>
        public ScheduleReportsViewModel()
        {
            ReportsSchedules = new List<ScheduleReportsModel>();
            ReportTypes = new List<ReportTypeModel>();
            EmailProfiles = new List<BaseDropdownModel>();
            ServerInstances = new List<MonitorObject>();
            DatabaseInstances = new List<MonitorObject>();
        }

        #region Properties

        public List<ScheduleReportsModel> ReportsSchedules { get; set; }
        public List<ReportTypeModel> ReportTypes { get; set; }
        public List<BaseDropdownModel> EmailProfiles { get; set; }

        public List<MonitorObject> ServerInstances { get; set; }
        public List<MonitorObject> DatabaseInstances { get; set; }

        #endregion
    }

    public class SendReportModel
    {
        #region Properties

        public ReportOptionsModel ReportParams { get; set; }
        public Guid EmailProfileId { get; set; }

        #endregion
    }
}

/*
 * Describes one maintenance period for a source: what it disables, its schedule type, its start
 * and end, its recurrence settings and whether it is enabled.
 */
using System;
using SelsaRen.Monitor.Shared.CRD.Types;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Server
{
    public class ServerMaintenance
    {
        public Guid Id { get; set; }
        public string MaintenancePeriodName { get; set; }
        public MaintenanceDisabling MaintenanceDisabling { get; set; }
        public ScheduleType ScheduleType { get; set; }
        public DateTimeOffset StartDateTime { get; set; }
        public DateTimeOffset EndDateTime { get; set; }
        /// <summary>
        /// The recurrence fields, FrequencyType, FrequencyInterval, DayOfMonth, DayOfWeekOfMonth,
        /// WeekDays, WeekOfMonth and MonthlyType, sit side by side; this class does not decide
        /// which of them apply.
        /// </summary>
        public FrequencyType FrequencyType { get; set; }
        public string Description { get; set; }
        public int DayOfMonth { get; set; }
        public DayOfWeek DayOfWeekOfMonth { get; set; }
        public DateTimeOffset StartTime { get; set; }
        public DateTimeOffset EndTime { get; set; }
        public int FrequencyInterval { get; set; }
        public Guid SourceId { get; set; }
        public DaysOfWeek WeekDays { get; set; }
        public WeekOfMonth WeekOfMonth { get; set; }
        public MonthlyType MonthlyType { get; set; }
        /// <summary>
        /// IsEndDateEnabled is separate from EndDateTime, which is non-nullable and so always holds
        /// some date.
        /// </summary>
        public bool IsEndDateEnabled { get; set; }
        public DateTimeOffset DisabledUntil { get; set; }
        public bool Enabled { get; set; } 
    }
}

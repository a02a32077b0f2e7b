using System;
using System.Linq;
using System.Threading.Tasks;
using SelsaRen.Common.CommonLib.Schedule;
using SelsaRen.Discover.UI.Classes;
using SelsaRen.Discover.UI.Enums;

namespace SelsaRen.Discover.UI.Forms
{
    /// <summary>
    /// Creates or edits a scheduled scan: its options, notification and time. OK registers the task with the Task Scheduler
    /// (under the schedule's ID, running the console scheduler) and saves the schedule in the schedule list.
    /// </summary>
    public class AddSchedule : ScanWizard
    {
        private readonly SchedulerClass m_schedule;

        public AddSchedule() : this(new SchedulerClass())
        {
            Text = "New schedule";
        }

        public AddSchedule(SchedulerClass schedule)
        {
            m_schedule = schedule;
            Text = "Edit schedule";
            m_ok.Text = "Save";
            if (schedule.DiscoveryOptions != null)
                SetOptions(schedule.DiscoveryOptions);
            if (schedule.NotificationInfo != null)
            {
                m_addresses.Text = string.Join(";", schedule.NotificationInfo.EmailAddresses);
                NotificationEvent events = schedule.NotificationInfo.NotifyEvents;
                m_notifyStarted.Checked = events.HasFlag(NotificationEvent.ScanStarted);
                m_notifyFinished.Checked = events.HasFlag(NotificationEvent.ScanFinished);
                m_notifyNewServer.Checked = events.HasFlag(NotificationEvent.NewServerFound);
                m_notifyFailed.Checked = events.HasFlag(NotificationEvent.Failed);
            }
            m_description.Text = schedule.Schedule;
            if (schedule.ScheduleInf is OneTimeSchedule oneTime)
                m_start.Value = oneTime.OccursOn;
            else if (schedule.ScheduleInf is DailySchedule daily)
            {
                m_recurrence.SelectedIndex = 1;
                m_start.Value = daily.Duration.StartDate;
            }
        }

        public SchedulerClass Schedule => m_schedule;

        protected override Task<bool> Finish()
        {
            m_schedule.DiscoveryOptions = GetOptions();
            m_schedule.NotificationInfo = new NotificationInfo
            {
                EmailAddresses = m_addresses.Text.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim()).ToList(),
                NotifyEvents = (m_notifyStarted.Checked ? NotificationEvent.ScanStarted : NotificationEvent.None)
                               | (m_notifyFinished.Checked ? NotificationEvent.ScanFinished : NotificationEvent.None)
                               | (m_notifyNewServer.Checked ? NotificationEvent.NewServerFound : NotificationEvent.None)
                               | (m_notifyFailed.Checked ? NotificationEvent.Failed : NotificationEvent.None)
            };
            DateTime start = m_start.Value;
            m_schedule.ScheduleInf = m_recurrence.SelectedIndex == 1
                ? (ScheduleInfo)new DailySchedule(1, new DailyOccurance(new Time(start.Hour, start.Minute, 0)), new Duration(start))
                : new OneTimeSchedule(start);
            m_schedule.Schedule = m_description.Text;
            m_schedule.ScheduleEnable = true;
            Save(m_schedule);
            return Task.FromResult(true);
        }

        /// <summary>
        /// Registers the schedule's task, then keeps the schedule in the list (a refused task keeps nothing).
        /// </summary>
        public static void Save(SchedulerClass schedule)
        {
            new TaskSchedulerClass().Scheduler(Environment.UserName, schedule.Schedule, DateTime.Now, schedule.ID, schedule.ScheduleInf);
            SchedulerList.Instance.Save(schedule);
        }
    }
}

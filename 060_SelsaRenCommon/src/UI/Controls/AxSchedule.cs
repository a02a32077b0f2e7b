/*
 * Provides a user control for editing a schedule that runs once, daily, weekly or monthly. Data
 * moves both ways. SetSchedule resets every editor to defaults and then fills the editors from a
 * ScheduleInfo, choosing by its runtime type. CreateScheduleFromUI reads whichever frequency
 * option is checked and builds the matching schedule, combining a daily occurrence and a duration
 * for the repeating kinds. Each change handler rebuilds a schedule from the editors to refresh the
 * summary label, m_schedule keeps the last schedule set or read for the Load handler, and
 * ValidateData tests a freshly built schedule before it is used.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.CommonLib;
using SelsaRen.Common.CommonLib.Schedule;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UI.Properties;

namespace SelsaRen.Common.UI.Controls
{
    public partial class AxSchedule : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Container for designer-created components; Dispose releases it together with the
        /// control.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl lcMain;
        /// <summary>
        /// The four frequency check edits choose which Create*FromUI method CreateScheduleFromUI
        /// calls, and the matching handlers switch navigationFrequency to the page for that
        /// frequency.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit rbFrequencyMonthly;
        private DevExpress.XtraEditors.CheckEdit rbFrequencyWeekly;
        private DevExpress.XtraEditors.CheckEdit rbFrequencyDaily;
        private DevExpress.XtraEditors.CheckEdit rbFrequencyOnce;
        private DevExpress.XtraEditors.DateEdit occursOnCalendarCombo;
        private DevExpress.XtraEditors.SpinEdit everyCountDaysIntegerUpDown;
        private DevExpress.XtraEditors.CheckEdit chkWednesday;
        private DevExpress.XtraEditors.CheckEdit chkTuesday;
        private DevExpress.XtraEditors.CheckEdit chkMonday;
        private DevExpress.XtraEditors.SpinEdit everyCountWeeksIntegerUpDown;
        private DevExpress.XtraEditors.CheckEdit chkSunday;
        private DevExpress.XtraEditors.CheckEdit chkSaturday;
        private DevExpress.XtraEditors.CheckEdit chkFriday;
        private DevExpress.XtraEditors.CheckEdit chkThursday;
        private DevExpress.XtraEditors.SpinEdit everyCountMonthsIntegerUpDown;
        private DevExpress.XtraEditors.ComboBoxEdit onMonthWeekDayComboBox;
        private DevExpress.XtraEditors.ComboBoxEdit onMonthSegmentComboBox;
        private DevExpress.XtraEditors.SpinEdit onMonthDayIntegerUpDown;
        private DevExpress.XtraEditors.CheckEdit rbOnMonthSegmentWeekDay;
        private DevExpress.XtraEditors.CheckEdit rbOnMonthDay;
        private DevExpress.XtraEditors.CheckEdit rbDailyOnceAt;
        private DevExpress.XtraEditors.SpinEdit intDailyEveryMinutes;
        private DevExpress.XtraEditors.SpinEdit intDailyEveryHours;
        private DevExpress.XtraEditors.CheckEdit rbDailyEveryTime;
        private DevExpress.XtraEditors.DateEdit dailyOnceAtCalendarCombo;
        private DevExpress.XtraEditors.DateEdit dailyEndingAtTimeCalendarCombo;
        private DevExpress.XtraEditors.DateEdit dailyStartingAtTimeCalendarCombo;
        private DevExpress.XtraEditors.DateEdit durationStartDateCalendarCombo;
        /// <summary>
        /// When checked, CreateDurationFromUI passes the end date editor's value; when unchecked it
        /// passes null, giving a duration with no end.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit chkUseEndDate;
        private DevExpress.XtraEditors.DateEdit durationEndDateCalendarCombo;
        /// <summary>
        /// Shows the Description of the schedule currently built from the editors, refreshed by
        /// UpdateSummary.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl lblSummary;
        private GroupTitle groupTitle4;
        private GroupTitle groupTitle3;
        private GroupTitle groupTitle2;
        private GroupTitle groupTitle1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem37;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem21;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem22;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem23;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem24;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem25;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem27;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem12;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem26;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem31;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem28;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem29;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem30;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem14;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem15;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem34;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem36;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem35;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem10;
        private DevExpress.XtraLayout.LayoutControl layoutControl3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControl layoutControl4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControl layoutControl5;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem21;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem22;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem23;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem4;
        private DevExpress.XtraLayout.LayoutControl layoutControl2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        /// <summary>
        /// Holds one page per frequency (pageOnce, pageDaily, pageWeekly, pageMonthly); only the
        /// page for the checked frequency is selected.
        /// </summary>
        private DevExpress.XtraBars.Navigation.NavigationFrame navigationFrequency;
        private DevExpress.XtraBars.Navigation.NavigationPage pageOnce;
        private DevExpress.XtraBars.Navigation.NavigationPage pageDaily;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem39;
        private DevExpress.XtraBars.Navigation.NavigationPage pageWeekly;
        private DevExpress.XtraBars.Navigation.NavigationPage pageMonthly;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem3;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem25;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem26;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem18;
        /// <summary>
        /// The daily-frequency and duration groups are hidden for one-time schedules and shown for
        /// the three repeating kinds by the frequency handlers.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlGroup layoutDailyFrequency;
        private DevExpress.XtraLayout.LayoutControlGroup layoutDuration;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraBars.Docking.DockManager dmMain;
        private DevExpress.XtraLayout.LayoutControlGroup lcgFrequency;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlGroup lcgSummary;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem11;
        private DevExpress.XtraLayout.LayoutControlGroup lcgTime;

        /// <summary>
        /// Starts as a one-time schedule at the moment the control is constructed, so the Load
        /// handler has something to display even if SetSchedule was never called.
        /// </summary>
        private ScheduleInfo m_schedule = new OneTimeSchedule(DateTime.Now);

        public AxSchedule()
        {
            InitializeComponent();
        }

        #region Public methods
        /// <summary>
        /// Returns the schedule from UI
        /// </summary>
        /// <returns></returns>
        public ScheduleInfo GetSchedule()
        {
            // Rebuilds the schedule from the editors on every call and caches it in m_schedule; no
            // validation happens here, so callers that need a checked result call ValidateData
            // separately.
            m_schedule = CreateScheduleFromUI();
            return m_schedule;
        }

        /// <summary>
        /// Sets the schedules UI from created ScheduleInfo
        /// </summary>
        /// <param name="schedule"></param>
        public void SetSchedule(ScheduleInfo schedule)
        {
            //Set default settings
            m_schedule = schedule;
            // Resets every editor to its default first, so editors that belong to other schedule
            // kinds show fresh defaults instead of values left from an earlier schedule; the
            // type-specific overload then overwrites only the editors it owns.
            SchedulerInitialization();

            // A null schedule is replaced with a one-time schedule at the current time, so the
            // type checks below always have an object to work with.
            if (m_schedule == null)
                m_schedule = new OneTimeSchedule(DateTime.Now);
            // Each branch casts to the concrete type so overload resolution picks the private
            // SetSchedule for that type rather than calling this public method again. A
            // ScheduleInfo of any other type matches no branch and leaves only the defaults in
            // place.
            if (m_schedule is OneTimeSchedule)
            {
                var temp = m_schedule as OneTimeSchedule;
                SetSchedule(temp);
            }
            else if (m_schedule is DailySchedule)
            {
                var temp = m_schedule as DailySchedule;
                SetSchedule(temp);
            }
            else if (m_schedule is WeeklySchedule)
            {
                var temp = m_schedule as WeeklySchedule;
                SetSchedule(temp);
            }
            else if (m_schedule is MonthlySchedule)
            {
                var temp = m_schedule as MonthlySchedule;
                SetSchedule(temp);
            }

            // Refreshes the summary once all editors hold the new values.
            UpdateSummary();
        }

        /// <summary>
        /// Validates UI
        /// </summary>
        /// <param name="showMessageBoxes">Shows message box with error messages</param>
        /// <returns>True when UI is valid</returns>
        public Boolean ValidateData(Boolean showMessageBoxes = true)
        {
            // A weekly schedule with no weekday checked would build an empty WeekDay value, so it
            // is rejected before any schedule is built.
            if (rbFrequencyWeekly.Checked)
            {
                if (!(chkMonday.Checked || chkTuesday.Checked || chkWednesday.Checked || chkThursday.Checked || chkFriday.Checked || chkSaturday.Checked || chkSunday.Checked))
                {
                    if (showMessageBoxes)
                    {
                        MetroMessage.Info(this, GuiStrings.AtLeastOneWeekDayMustBeSelected);
                    }

                    return false;
                }
            }

            // The interval rule applies only to the repeating kinds, because a one-time schedule
            // has no daily occurrence.
            if (rbFrequencyDaily.Checked || rbFrequencyWeekly.Checked || rbFrequencyMonthly.Checked)
            {
                // An "every" interval of 0 hours and 0 minutes is rejected; for example, 0 hours
                // with 15 minutes passes, and 2 hours with 0 minutes passes.
                if (rbDailyEveryTime.Checked && intDailyEveryHours.Value == 0 && intDailyEveryMinutes.Value == 0)
                {
                    if (showMessageBoxes)
                    {
                        MetroMessage.Info(this, GuiStrings.HoursAndMinutesCannotBeBothZero);
                    }

                    return false;
                }
            }

            // Builds a throwaway schedule from the editors; unlike GetSchedule, this does not
            // change m_schedule.
            try
            {
                //Check if next interval has some value, because it could be in the past.
                var timeDifference = CreateScheduleFromUI().GetNextInterval();
                // A result of zero or less means the next run is not strictly after now, so the
                // check covers both negative and exactly zero intervals.
                if (timeDifference.TotalMilliseconds < 0 || timeDifference.TotalMilliseconds == 0)
                {
                    if (showMessageBoxes)
                    {
                        MetroMessage.Info(this, GuiStrings.TheStartTimeCannotBeInThePast);
                    }

                    return false;
                }
            }
            catch (InvalidOperationException)
            {
                if (showMessageBoxes)
                {
                    MetroMessage.Info(this, GuiStrings.TheScheduleIsOutOfRange);
                }

                return false;
            }

            return true;
        }
		#endregion
        #region UI events

        /// <summary>
        /// Daily, weekly and monthly handlers all select their page and show both the
        /// daily-frequency and duration groups, since those kinds all take a DailyOccurance and a
        /// Duration.
        /// </summary>
        private void cbDaily_CheckedChanged(object sender, EventArgs e)
        {
            navigationFrequency.SelectedPage = pageDaily;
            layoutDailyFrequency.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            layoutDuration.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            UpdateSummary();
        }

        private void cbMonthly_CheckedChanged(object sender, EventArgs e)
        {
            navigationFrequency.SelectedPage = pageMonthly;
            layoutDailyFrequency.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            layoutDuration.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            UpdateSummary();
        }

        /// <summary>
        /// A one-time schedule uses only the occurs-on date, so the daily-frequency and duration
        /// groups are hidden.
        /// </summary>
        private void cbOnce_CheckedChanged(object sender, EventArgs e)
        {
            navigationFrequency.SelectedPage = pageOnce;
            layoutDailyFrequency.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            layoutDuration.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            UpdateSummary();
        }

        private void cbUseEndDate_CheckedChanged(object sender, EventArgs e)
        {
            UpdateSummary();
        }

        private void cbWeekly_CheckedChanged(object sender, EventArgs e)
        {
            navigationFrequency.SelectedPage = pageWeekly;
            layoutDailyFrequency.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            layoutDuration.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

            UpdateSummary();
        }

        /// <summary>
        /// Shared handler for editors whose changes only need the summary recalculated.
        /// </summary>
        private void controlsChanged(object sender, EventArgs e)
        {
            UpdateSummary();
        }

        private void dailyEveryTimeRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateSummary();
        }

        private void dailyOnceAtRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateSummary();
        }

        private void onMonthDayRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateSummary();
        }

        private void onMonthSegmentWeekDayRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateSummary();
        }

        /// <summary>
        /// Pumps pending window messages, then re-applies m_schedule. A schedule passed to
        /// SetSchedule before the control loads is therefore applied again at load, after
        /// SchedulerInitialization resets the editors.
        /// </summary>
        private void ScheduleTime_Load(object sender, EventArgs e)
        {
            Application.DoEvents();
            SetSchedule(m_schedule);
        }
		#endregion
		#region Other private methods
        /// <summary>
        /// Creates DailyOccurance from UI
        /// </summary>
        /// <returns></returns>
        private DailyOccurance CreateDailyOccuranceFromUI()
        {
            // Two modes: one fixed time per day, or a repeat interval between a start and an end
            // time of day.
            DailyOccurance dailyOccurance = null;
            if (rbDailyOnceAt.Checked)
            {
                // Only the time of day is taken from the editor; its date part is discarded.
                dailyOccurance = new DailyOccurance(new Time(dailyOnceAtCalendarCombo.DateTime.TimeOfDay));
            }
            else
            {
                // Spin values are cast to int, which drops any fraction, and seconds are always 0.
                // For example, 1 hour and 30 minutes gives Time(1, 30, 0).
                var everyCountTime = new Time((int)intDailyEveryHours.Value, (int)intDailyEveryMinutes.Value, 0);
                // The start and end limits likewise keep only the time of day from their date
                // editors.
                var startTime = new Time(dailyStartingAtTimeCalendarCombo.DateTime.TimeOfDay);
                var endTime = new Time(dailyEndingAtTimeCalendarCombo.DateTime.TimeOfDay);

                dailyOccurance = new DailyOccurance(everyCountTime, startTime, endTime);
            }

            return dailyOccurance;
        }

        /// <summary>
        /// Creates DailySchedule from UI
        /// </summary>
        /// <returns></returns>
        private ScheduleInfo CreateDailyScheduleFromUI()
        {
            // The day count, daily occurrence and duration are read separately, each from its own
            // editors.
            return new DailySchedule((int)everyCountDaysIntegerUpDown.Value, CreateDailyOccuranceFromUI(), CreateDurationFromUI());
        }

        /// <summary>
        /// Creates Duration from UI
        /// </summary>
        /// <returns></returns>
        private Duration CreateDurationFromUI()
        {
            Duration duration = null;
            // The start date is always read from the editor; the end date is included only when
            // chkUseEndDate is checked.
            if (chkUseEndDate.Checked)
            {
                duration = new Duration(durationStartDateCalendarCombo.DateTime, durationEndDateCalendarCombo.DateTime);
            }
            else
            {
                // A null end date makes the duration open-ended.
                duration = new Duration(durationStartDateCalendarCombo.DateTime, null);
            }

            return duration;
        }

        /// <summary>
        /// Creates MonthlySchedule from UI
        /// </summary>
        /// <returns></returns>
        private ScheduleInfo CreateMonthlyScheduleFromUI()
        {
            ScheduleInfo monthlySchedule = null;
            // Two monthly forms: a fixed day number of the month, or a segment plus a weekday.
            if (rbOnMonthDay.Checked)
            {
                monthlySchedule = new MonthlySchedule((int)onMonthDayIntegerUpDown.Value, (int)everyCountMonthsIntegerUpDown.Value, CreateDailyOccuranceFromUI(), CreateDurationFromUI());
            }
            else
            {
                // Enum.Parse matches the combo text against MonthlySegment member names and throws
                // ArgumentException if the text matches none, so the combo items must read exactly
                // like those names.
                var segment = (MonthlySegment)Enum.Parse(typeof(MonthlySegment), onMonthSegmentComboBox.Text);
                // Only the first three characters of the weekday text are parsed. For example,
                // text "Monday" becomes "Mon", which parses to WeekDay.Mon. Text shorter than
                // three characters makes Substring throw.
                var weekDay = (WeekDay)Enum.Parse(typeof(WeekDay), onMonthWeekDayComboBox.Text.Substring(0, 3));
                monthlySchedule = new MonthlySchedule(segment, weekDay, (int)everyCountMonthsIntegerUpDown.Value, CreateDailyOccuranceFromUI(), CreateDurationFromUI());
            }

            return monthlySchedule;
        }

        /// <summary>
        /// Creates OneTimeSchedule from UI
        /// </summary>
        /// <returns></returns>
        private ScheduleInfo CreateOneTimeScheduleFromUI()
        {
            // Uses the full date and time from the occurs-on editor.
            return new OneTimeSchedule(occursOnCalendarCombo.DateTime);
        }

        /// <summary>
        /// Creates ScheduleInfo from UI
        /// </summary>
        /// <returns></returns>
        private ScheduleInfo CreateScheduleFromUI()
        {
            // Checked in the order once, daily, weekly, monthly, so if several options were
            // somehow checked the first one in that order wins.
            if (rbFrequencyOnce.Checked)
            {
                return CreateOneTimeScheduleFromUI();
            }
            else if (rbFrequencyDaily.Checked)
            {
                return CreateDailyScheduleFromUI();
            }
            else if (rbFrequencyWeekly.Checked)
            {
                return CreateWeeklyScheduleFromUI();
            }
            else if (rbFrequencyMonthly.Checked)
            {
                return CreateMonthlyScheduleFromUI();
            }

            // Returned only when none of the four frequency options is checked.
            return null;
        }

        /// <summary>
        /// Creates WeeklySchedule from UI
        /// </summary>
        /// <returns></returns>
        private ScheduleInfo CreateWeeklyScheduleFromUI()
        {
            // Starts with no flags set, and each checked day is OR-ed in. For example, Monday and
            // Friday checked gives WeekDay.Mon | WeekDay.Fri. With no day checked the value stays
            // 0; ValidateData rejects that case, but UpdateSummary still builds it.
            WeekDay weekdDays = 0;

            if (chkMonday.Checked)
            {
                weekdDays |= WeekDay.Mon;
            }
            if (chkTuesday.Checked)
            {
                weekdDays |= WeekDay.Tue;
            }
            if (chkWednesday.Checked)
            {
                weekdDays |= WeekDay.Wed;
            }
            if (chkThursday.Checked)
            {
                weekdDays |= WeekDay.Thu;
            }
            if (chkFriday.Checked)
            {
                weekdDays |= WeekDay.Fri;
            }
            if (chkSaturday.Checked)
            {
                weekdDays |= WeekDay.Sat;
            }
            if (chkSunday.Checked)
            {
                weekdDays |= WeekDay.Sun;
            }

            // The week interval, day flags, daily occurrence and duration are each read from their
            // own editors.
            return new WeeklySchedule((int)everyCountWeeksIntegerUpDown.Value, weekdDays, CreateDailyOccuranceFromUI(), CreateDurationFromUI());
        }

        /// <summary>
        /// Initializes default values in the UI
        /// </summary>
        private void SchedulerInitialization()
        {
            // The one-time date and the duration dates default to the current moment, including
            // the time of day.
            occursOnCalendarCombo.DateTime = DateTime.Now;

            // Daily times default to midnight, and the end of the daily window defaults to 23:59
            // today, so by default the "every" interval covers almost the whole day.
            dailyOnceAtCalendarCombo.DateTime = DateTime.Today;
            dailyStartingAtTimeCalendarCombo.DateTime = DateTime.Today;
            dailyEndingAtTimeCalendarCombo.DateTime = DateTime.Today.AddHours(23).AddMinutes(59);

            durationStartDateCalendarCombo.DateTime = DateTime.Now;
            durationEndDateCalendarCombo.DateTime = DateTime.Now;
        }

        /// <summary>
        /// Sets UI from DailyOccurance
        /// </summary>
        /// <param name="dailyOccurance"></param>
        private void SetDailyOccurance(DailyOccurance dailyOccurance)
        {
            // Writes the editors for only one of the two modes; the editors for the other mode
            // keep the defaults set by SchedulerInitialization.
            if (dailyOccurance.Type == DailyOccuranceType.OnceAt)
            {
                rbDailyOnceAt.Checked = true;
                // The date editor needs a full DateTime, so the stored hour, minute and second are
                // added to today's date. The date part is ignored again when the schedule is read
                // back.
                dailyOnceAtCalendarCombo.DateTime = DateTime.Now.Date + new TimeSpan(dailyOccurance.OnceAt.Hour, dailyOccurance.OnceAt.Minute, dailyOccurance.OnceAt.Second);
            }
            else
            {
                rbDailyEveryTime.Checked = true;
                var everyCountTime = dailyOccurance.EveryCountTime;
                // Only hours and minutes of the interval go to the spin edits; any seconds in the
                // stored interval are not shown and become 0 when the schedule is rebuilt.
                intDailyEveryHours.Value = everyCountTime.Hour;
                intDailyEveryMinutes.Value = everyCountTime.Minute;

                // Start and end times are converted to a TimeSpan and attached to today's date, in
                // the same way as the once-at time.
                dailyStartingAtTimeCalendarCombo.DateTime = DateTime.Today + dailyOccurance.StartAtTime.ToTimeSpan();
                dailyEndingAtTimeCalendarCombo.DateTime = DateTime.Today + dailyOccurance.EndAtTime.ToTimeSpan();
            }
        }

        /// <summary>
        /// Sets UI from OneTimeSchedule
        /// </summary>
        /// <param name="schedule"></param>
        private void SetSchedule(OneTimeSchedule schedule)
        {
            rbFrequencyOnce.Checked = true;
            occursOnCalendarCombo.DateTime = schedule.OccursOn;
        }

        /// <summary>
        /// Sets UI from DailySchedule
        /// </summary>
        /// <param name="schedule"></param>
        private void SetSchedule(DailySchedule schedule)
        {
            rbFrequencyDaily.Checked = true;
            // Each repeating overload follows the same order: check the frequency option, write
            // the kind-specific editors, then the daily occurrence, then the duration.
            everyCountDaysIntegerUpDown.Value = schedule.EveryCountDays;

            SetDailyOccurance(schedule.DailyOccurance);

            SetScheduleDuration(schedule.Duration);
        }

        /// <summary>
        /// Sets UI from WeeklySchedule
        /// </summary>
        /// <param name="schedule"></param>
        private void SetSchedule(WeeklySchedule schedule)
        {
            rbFrequencyWeekly.Checked = true;
            everyCountWeeksIntegerUpDown.Value = schedule.EveryCountWeeks;
            // Each weekday check box reflects whether its flag is set in the stored day set. For
            // example, Mon | Wed checks only Monday and Wednesday and clears the other five.
            chkMonday.Checked = schedule.EveryWeekOnDays.HasFlag(WeekDay.Mon);
            chkTuesday.Checked = schedule.EveryWeekOnDays.HasFlag(WeekDay.Tue);
            chkWednesday.Checked = schedule.EveryWeekOnDays.HasFlag(WeekDay.Wed);
            chkThursday.Checked = schedule.EveryWeekOnDays.HasFlag(WeekDay.Thu);
            chkFriday.Checked = schedule.EveryWeekOnDays.HasFlag(WeekDay.Fri);
            chkSaturday.Checked = schedule.EveryWeekOnDays.HasFlag(WeekDay.Sat);
            chkSunday.Checked = schedule.EveryWeekOnDays.HasFlag(WeekDay.Sun);

            SetDailyOccurance(schedule.DailyOccurance);

            SetScheduleDuration(schedule.Duration);
        }

        /// <summary>
        /// Sets UI from MonthlySchedule
        /// </summary>
        /// <param name="schedule"></param>
        private void SetSchedule(MonthlySchedule schedule)
        {
            rbFrequencyMonthly.Checked = true;
            everyCountMonthsIntegerUpDown.Value = schedule.EveryCountMonths;

            if (schedule.Type == MonthlySheduleType.OnMonthDay)
            {
                // Both radio check edits are set explicitly in each branch, so exactly one of the
                // two monthly forms ends up checked.
                rbOnMonthDay.Checked = true;
                rbOnMonthSegmentWeekDay.Checked = false;
                onMonthDayIntegerUpDown.Value = schedule.OnMonthDay;
            }
            else
            {
                rbOnMonthDay.Checked = false;
                rbOnMonthSegmentWeekDay.Checked = true;
                // Combo items are selected by position, so the order of items in each combo must
                // match the index that IndexOf returns for the stored value.
                onMonthSegmentComboBox.SelectedIndex = schedule.OnMonthSegment.IndexOf();
                onMonthWeekDayComboBox.SelectedIndex = schedule.OnMonthWeekDay.IndexOf();
            }

            // The daily occurrence and duration are applied after the monthly editors, in the same
            // way as for daily and weekly schedules.
            SetDailyOccurance(schedule.DailyOccurance);

            SetScheduleDuration(schedule.Duration);
        }

        /// <summary>
        /// Sets ScheduleDuration in the UI
        /// </summary>
        /// <param name="scheduleDuration"></param>
        private void SetScheduleDuration(Duration scheduleDuration)
        {
            // The start date is always written from the stored duration.
            durationStartDateCalendarCombo.DateTime = scheduleDuration.StartDate;
            if (scheduleDuration.EndDate.HasValue)
            {
                chkUseEndDate.Checked = true;
                durationEndDateCalendarCombo.DateTime = scheduleDuration.EndDate.Value;
            }
            else
            {
                // When there is no end date, only the check box is cleared; the end date editor
                // keeps its default from SchedulerInitialization.
                chkUseEndDate.Checked = false;
            }
        }

        /// <summary>
        /// Updates summary based on the schedule created in UI
        /// </summary>
        private void UpdateSummary()
        {
            // Rebuilds the whole schedule from the editors on every call, so the summary always
            // matches the current editor values rather than m_schedule.
            ScheduleInfo schedule = CreateScheduleFromUI();

            lblSummary.Text = schedule.Description;
        }
        #endregion

        /// <summary>
        /// Releases the designer components container when disposing explicitly, then lets the base
        /// class dispose the control itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

/*
 * Edits the schedule of a system monitor alert: a start date, a time of day, and a repeat interval
 * given as a length and a unit. Each setter writes straight into the alert's timer (TargetTime or
 * TimeSpan). It then raises change notices on itself and on the parent alert model, and rebuilds a
 * ten-item preview of upcoming run times. The time of day is held separately, anchored to
 * DateTimeOffset.MinValue, and only its TimeOfDay part is combined with the picked date.
 * Integrity-check alerts get an extra rule that the interval must be at least 15 minutes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading;
using System.Windows;
using Telerik.Windows.Controls;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Gui.Alerting.AlertEditor.Interval
{
    public class CheckIntervalViewModel : AlertEditorBaseViewModel
    {
        private DateTimeOffset m_pickedTime;
        private int m_repeatIntervalLength;
        private TimeUnit m_repeatIntervalUnit;
       
      /// <summary>
      /// Units offered in the repeat-unit picker, from Second up to Month.
      /// </summary>
      private readonly List<TimeUnit> m_repeatUnitSource = new List<TimeUnit>
       { TimeUnit.Second
       , TimeUnit.Minute
       , TimeUnit.Hour
       , TimeUnit.Day
       , TimeUnit.Week
       , TimeUnit.Month 
         };
        private ObservableCollection<DateTimeOffset> m_previewValues = new ObservableCollection<DateTimeOffset>();
        public CheckIntervalViewModel(Models.AlertViewModel model)
        {
            Model = model;
            // The interval is loaded as whole seconds and the cast drops fractions, so 90.5
            // seconds becomes 90; a nonzero span that truncates to 0 is handled by SyncOldAlert.
            m_repeatIntervalLength = (int)AlertTimer.TimeSpan.TotalSeconds;
            m_pickedTime = DateTimeOffset.MinValue + AlertTimer.TargetTime.TimeOfDay;
            // Runs after the fields are loaded because it goes through the public setters, which
            // write back into the timer and rebuild the preview.
            SyncOldAlert();
        }
        public AlertTimer AlertTimer
        {
            get { return SystemAlert.Timer; }
            set
            {
                SystemAlert.Timer = value;
                m_repeatIntervalLength = (int)value.TimeSpan.TotalSeconds;
                // The length was just stored in seconds, so the unit is reset to Second to keep
                // length and unit describing the same span; a 2-hour timer shows as 7200 Second.
                m_repeatIntervalUnit = TimeUnit.Second;

                m_pickedTime = DateTimeOffset.MinValue + value.TargetTime.TimeOfDay;

                this.OnPropertyChanged(() => PickedDate);
                this.OnPropertyChanged(() => PickedTime);
                this.OnPropertyChanged(() => RepeatIntervalLength);
                this.OnPropertyChanged(() => RepeatIntervalUnit);

                Model.OnPropertyChanged("AlertTimer");
            }
        }

        public override bool IsValid
        {
            get
            {
                // Validation runs on each read so the interval error is added or cleared first;
                // the result also reflects any other errors already recorded.
                ValidateTimeSpan();
                return !HasErrors;
            }
        }

        public string ValidationBoxInterval
        {
            get { return GetErrorsString(@_<CheckIntervalViewModel>.GetName(p => p.ValidationBoxInterval)); }
        }

        public string LocalDateTimeFormat
        {
            get
            {
                Thread.CurrentThread.CurrentCulture.ClearCachedData();
                if (DateTimeFormatInfo.CurrentInfo == null)
                {
                    return "g";
                }
                // Falls back to the standard "g" pattern when no format info is available;
                // otherwise joins the short date and long time patterns, e.g. "M/d/yyyy h:mm:ss
                // tt" under en-US.
                return DateTimeFormatInfo.CurrentInfo.ShortDatePattern + " " + DateTimeFormatInfo.CurrentInfo.LongTimePattern;
            }
        }

        /// <summary>
        /// Same scheme as LocalDateTimeFormat but time only: the standard "t" pattern or the
        /// culture's short time pattern.
        /// </summary>
        public string LocalFormat
        {
            get
            {
                Thread.CurrentThread.CurrentCulture.ClearCachedData();
                if (DateTimeFormatInfo.CurrentInfo == null)
                {
                    return "t";
                }
                return DateTimeFormatInfo.CurrentInfo.ShortTimePattern;
            }
        }

        public Models.AlertViewModel Model { get; set; }

        public DateTime PickedDate
        {
            get { return AlertTimer.TargetTime.LocalDateTime; }
            set
            {
                // The incoming ticks are relabelled as local time whatever the value's Kind, so
                // the picked wall-clock value is kept when it becomes the timer's DateTimeOffset.
                var dateTime = new DateTime(value.Ticks, DateTimeKind.Local);
                AlertTimer.TargetTime = dateTime;

                OnPropertyChanged("PickedDate");
                Model.OnPropertyChanged("PickedDate");
                UpdatePreviewValues();
            }
        }

        public DateTime PickedDateTime
        {
            // Takes the date from the timer and the separately held time of day; this is the start
            // point of the preview.
            get { return PickedDate.Date.Add(PickedTime.TimeOfDay); }
        }

        public DateTimeOffset PickedTime
        {
            get { return m_pickedTime; }
            set
            {
                // The date part comes from the current TargetTime, so changing the time keeps the
                // picked day: target 5 March 08:00 with picked 14:15 gives 5 March 14:15.
                m_pickedTime = value;

                //handling combining of date and time
                AlertTimer.TargetTime = PickedDate.Date + m_pickedTime.TimeOfDay;

                OnPropertyChanged("PickedTime");
                Model.OnPropertyChanged("PickedTime");
                UpdatePreviewValues();
            }
        }
        public IEnumerable<DateTimeOffset> PredefinedHours
        {
            get
            {
                List<DateTimeOffset> dates = new List<DateTimeOffset>();
                // Entries are anchored to DateTimeOffset.MinValue like m_pickedTime, so only their
                // time of day matters; the loop covers one day in 15-minute steps, giving 96
                // choices.
                DateTimeOffset nowTime = TimeHelper.RoundDown(DateTimeOffset.MinValue, TimeSpan.FromMinutes(30));
                for (DateTimeOffset current = nowTime; current < nowTime.AddDays(1); current = current.AddMinutes(15))
                {
                    dates.Add(current);
                }
                return dates;
            }
        }

        public ObservableCollection<DateTimeOffset> PreviewValues
        {
            get { return m_previewValues; }
            set { m_previewValues = value;}
        }

        public int RepeatIntervalLength
        {
            get { return m_repeatIntervalLength; }
            set
            {
                m_repeatIntervalLength = value;
                // The stored span is recomputed from the new length and the current unit, e.g. 3
                // with Hour gives 3 hours.
                AlertTimer.TimeSpan = value.TimeSpanFromTimeUnits(m_repeatIntervalUnit);

                OnPropertyChanged("RepeatIntervalLength");

                ValidateTimeSpan();

                Model.OnPropertyChanged("RepeatIntervalLength");
                UpdatePreviewValues();
            }
        }

        public TimeUnit RepeatIntervalUnit
        {
            get { return m_repeatIntervalUnit; }
            set
            {
                m_repeatIntervalUnit = value;
                AlertTimer.TimeSpan = m_repeatIntervalLength.TimeSpanFromTimeUnits(value);

                ValidateTimeSpan();

                OnPropertyChanged("RepeatIntervalUnit");
                Model.OnPropertyChanged("RepeatIntervalUnit");
                UpdatePreviewValues();
            }
        }

        public List<TimeUnit> RepeatUnitSource
        {
            get { return m_repeatUnitSource; }
        }

        public SystemMonitor SystemAlert
        {
            get { return Model.Alert as SystemMonitor; }
        }

        private bool ValidateTimeSpan()
        {
            // Only integrity-check alerts have a minimum; other types pass without touching the
            // error list.
            if (Model.Type != AlertType.IntegrityCheck)
            {
                return true;
            }
            string errorString = "Integrity check is resource intensive. Period should not be lower than 15 minutes";
            TimeSpan span = TimeHelper.TimeSpanFromTimeUnits(RepeatIntervalLength, RepeatIntervalUnit);
            // The comparison is strict, so exactly 15 minutes (or 900 Second) passes while 14
            // Minute fails.
            if (span < TimeSpan.FromMinutes(15))
            {
                AddError(@_<CheckIntervalViewModel>.GetName(p => p.ValidationBoxInterval), errorString);
                
                // The error text is read through ValidationBoxInterval, so its change is raised on
                // both paths for the bound message to refresh.
                this.OnPropertyChanged(() => ValidationBoxInterval);
                return false;
            }
            RemoveError(@_<CheckIntervalViewModel>.GetName(p => p.ValidationBoxInterval), errorString);
            
            this.OnPropertyChanged(() => ValidationBoxInterval);
            return true;
        }
        public void UpdatePreviewValues()
        {
            // A new collection replaces the old one instead of being refilled, and the
            // PreviewValues notice lets bindings pick up the new instance.
            ObservableCollection<DateTimeOffset> newValues = new ObservableCollection<DateTimeOffset>();
            var dateTime = new DateTimeOffset(PickedDateTime);
            
            // Ten run times from PickedDateTime: 09:00 every 2 Hour gives 09:00, 11:00 and so on
            // up to 03:00 the next day, while a length of 0 repeats the same time ten times.
            for (int i = 0; i < 10; i++)
            {
                newValues.Add(dateTime);
                dateTime = TimeHelper.AddTimeUnits(dateTime, RepeatIntervalLength, RepeatIntervalUnit);
            }
            m_previewValues = newValues;
            this.OnPropertyChanged(() => PreviewValues);
        }
        private void SyncOldAlert()
        {
            // Snaps the time onto the 15-minute grid of PredefinedHours, e.g. 10:37 becomes 10:30;
            // going through the setter also writes the rounded time into the alert.
            PickedTime = TimeHelper.RoundDown(PickedTime, TimeSpan.FromMinutes(15));
            if (RepeatIntervalLength == 0 && RepeatIntervalUnit == TimeUnit.Second)
            {
                // A span that is nonzero but under one second truncates to length 0 and is
                // replaced by 1 minute; the length is set first, briefly meaning 1 second, then
                // the unit becomes Minute.
                if (AlertTimer.TimeSpan != TimeSpan.Zero)
                {
                    RepeatIntervalLength = 1;
                    RepeatIntervalUnit = TimeUnit.Minute;

                }
            }
        }
    }
}

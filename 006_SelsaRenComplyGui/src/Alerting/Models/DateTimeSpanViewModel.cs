/*
 * Keeps the start time and repeat interval of an alert timer editable for date and time pickers,
 * and keeps a preview of the next ten run times. The date, time and combined setters all write
 * into Model.TargetTime, and every setter of date, time, interval length or unit raises its change
 * notification and then rebuilds the preview. Static lists supply the half-hour choices and the
 * enum values, while the two format properties read the current culture's patterns on each get.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Gui.Alerting.Models
{
    public class DateTimeSpanViewModel : NotifyPropertyChanged<DateTimeSpanViewModel>
    {
        #region Private fields

        private int m_repeatIntervalLength;
        private TimeUnit m_repeatIntervalUnit;
        private ObservableCollection<DateTimeOffset> m_previewValues = new ObservableCollection<DateTimeOffset>();

        #endregion

        #region Constructor

        /// <summary>
        /// Setters change this new AlertTimer, not the passed one. The interval length and unit are
        /// not read from the passed timer: they start at 0 and the enum default. PreviewValues
        /// stays empty until a setter or UpdatePreviewValues runs.
        /// </summary>
        public DateTimeSpanViewModel(AlertTimer model)
        {
            Model = new AlertTimer(model.TargetTime, model.TimeSpan);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Builds a new list on each get with 48 entries, 00:00 through 23:30 in 30-minute steps,
        /// all on DateTime.MinValue's date, so only their time of day matters.
        /// </summary>
        public static IEnumerable<DateTime> PredefinedHours
        {
            get
            {
                List<DateTime> result = new List<DateTime>();
                DateTime hour = DateTime.MinValue;
                while (hour < DateTime.MinValue.AddDays(1))
                {
                    result.Add(hour);
                    hour = hour.AddMinutes(30);
                }
                return result;
            }
        }

        public static IEnumerable<TimeUnit> TimeUnits
        {
            get
            {
                return Enum.GetValues(typeof (TimeUnit)).Cast<TimeUnit>();
            }
        }

        /// <summary>
        /// Gives the string format that corresponse to DateTime in local format
        /// Use with .NETs DateTime.ToString method
        /// </summary>
        public string LocalDateTimeFormat
        {
            get
            {
                //Needed to get the current values
                Thread.CurrentThread.CurrentCulture.ClearCachedData();

                // Falls back to the standard "g" format, which is short date plus short time, when
                // no culture info is available.
                return DateTimeFormatInfo.CurrentInfo == null
                    ? "g"
                    : DateTimeFormatInfo.CurrentInfo.ShortDatePattern + " " +
                      DateTimeFormatInfo.CurrentInfo.LongTimePattern;
            }
        }

        /// <summary>
        /// Gives the format in DateTime format from the culture
        /// Use with .NETs DateTime.ToString method
        /// </summary>
        public string LocalFormat
        {
            get
            {
                //Needed to get the current values
                Thread.CurrentThread.CurrentCulture.ClearCachedData();

                // Falls back to the standard "t" short time format.
                return DateTimeFormatInfo.CurrentInfo == null
                    ? "t"
                    : DateTimeFormatInfo.CurrentInfo.ShortTimePattern;
            }
        }

        public AlertTimer Model { get; set; }

        public DateTime PickedDate
        {
            get
            {
                return Model.TargetTime.LocalDateTime;
            }
            set
            {
                // Specify kind to be local, because otherwise it is undecided
                DateTime localTime = new DateTime(value.Ticks, DateTimeKind.Local);

                Model.TargetTime = localTime;

                OnPropertyChanged(p => PickedDate);
                UpdatePreviewValues();
            }
        }

        public DateTime PickedDateTime
        {
            get
            {
                return PickedDate.Date + PickedTime.TimeOfDay;
            }
            set
            {
                // Both setters run, so the preview is rebuilt twice.
                PickedDate = value;
                PickedTime = value;
            }
        }

        public DateTime PickedTime
        {
            get
            {
                return PickedDate;
            }
            set
            {
                // Keeps the day from PickedDate and replaces only the time of day. A target at
                // 09:00 set with a value at 14:30 becomes 14:30 on that same day.
                Model.TargetTime = PickedDate.Date + value.TimeOfDay;

                OnPropertyChanged(p => PickedTime);
                UpdatePreviewValues();
            }
        }

        public ObservableCollection<DateTimeOffset> PreviewValues
        {
            get { return m_previewValues; }
            set { m_previewValues = value; }
        }

        public int RepeatIntervalLength
        {
            get
            {
                return m_repeatIntervalLength;
            }
            set
            {
                m_repeatIntervalLength = value;
                OnPropertyChanged(p => RepeatIntervalLength);
                UpdatePreviewValues();
            }
        }

        public TimeUnit RepeatIntervalUnit
        {
            get
            {
                return m_repeatIntervalUnit;
            }
            set
            {
                m_repeatIntervalUnit = value;
                OnPropertyChanged(p => p.RepeatIntervalUnit);
                UpdatePreviewValues();
            }
        }

        #endregion

        #region Methods

        public void UpdatePreviewValues()
        {
            var newPreviewValues = new ObservableCollection<DateTimeOffset>();

            // The first entry is the picked start itself, and each later one comes from the
            // previous one through TimeHelper.AddTimeUnits with the current length and unit.
            var currentRunTime = new DateTimeOffset(PickedDateTime);
            for (int i = 0; i < 10; i++)
            {
                newPreviewValues.Add(currentRunTime);
                currentRunTime = TimeHelper.AddTimeUnits(currentRunTime, RepeatIntervalLength, RepeatIntervalUnit);
            }

            // The list is replaced rather than edited in place, so this notification is what makes
            // bound views read the new list. The PreviewValues setter raises none.
            m_previewValues = newPreviewValues;
            OnPropertyChanged(p => p.PreviewValues);
        }

        #endregion
    }
}

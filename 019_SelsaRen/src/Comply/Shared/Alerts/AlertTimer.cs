using System;
using System.Runtime.Serialization;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Shared.Alerts
{

    /// <summary>
    /// Describes events happening on a specified date and time (and recurrence)
    /// </summary>
    [DataContract]
    public class AlertTimer : IExtensibleDataObject
    {
        #region ToBeRemoved

        /// <summary>
        /// Gets or sets the time for schedule check.
        /// </summary>
        /// <value>The time for schedule check.</value>
        [DataMember]
        [Obsolete("TimeSpan is obsolete, use RepeatIntervalLength and RepeatIntervalUnit to set recurrence")]
        public TimeSpan TimeSpan
        {
            // This derives the value from the interval fields. For example, 5 with Minute reads
            // back as a five-minute TimeSpan.
            get { return RepeatIntervalLength.TimeSpanFromTimeUnits(RepeatIntervalUnit); }
            set
            {
                // Writing the TimeSpan stores it as whole seconds, so any fractional part is
                // dropped. For example, 1.5 seconds becomes 1 with Second.
                RepeatIntervalLength = (int)value.TotalSeconds;
                RepeatIntervalUnit = TimeUnit.Second;
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets the target time. If not repeating, this is the ONLY time when the alert occurs.
        /// </summary>
        /// <value>The first occurrence time for this schedule.</value>
        [DataMember]
        public DateTimeOffset TargetTime { get; set; }

        /// <summary>
        /// Gets or sets the lenght between repeat intervals.
        /// </summary>
        /// <value>The lenght between repeat intervals.</value>
        [DataMember(Order = 201501)]
        public int RepeatIntervalLength { get; set; }

        /// <summary>
        /// Gets or sets the repeat interval unit.
        /// </summary>
        /// <value>The repeat interval unit.</value>
        [DataMember(Order = 201501)]
        public TimeUnit RepeatIntervalUnit { get; set; }

        /// <summary>
        /// Data contract deserialization does not run constructors or field initializers, so
        /// OnDeserialized must recreate this lock.
        /// </summary>
        private object m_timerLock = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="AlertTimer"/> class.
        /// </summary>
        /// <param name="startTime">The start time.</param>
        /// <param name="repeatIntervalLength">Length of the repeat interval.</param>
        /// <param name="unit">The repeat interval unit.</param>
        public AlertTimer(DateTimeOffset startTime, int repeatIntervalLength = 0, TimeUnit unit = TimeUnit.Second)
        {
            TargetTime = startTime;
            RepeatIntervalLength = repeatIntervalLength;
            RepeatIntervalUnit = unit;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AlertTimer"/> class.
        /// </summary>
        public AlertTimer()
        {            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AlertTimer"/> class.
        /// </summary>
        /// <param name="oldAlertTimer">The alert timer.</param>
        public AlertTimer(AlertTimer oldAlertTimer)
        {
            CopyFrom(oldAlertTimer);
        }

        /// <summary>
        /// Gets a value indicating whether this event should be triggered.
        /// </summary>
        /// <value><c>true</c> if should trigger; otherwise, <c>false</c>.</value>
        public bool ShouldTrigger
        {
            get
            {
                // A missing lock makes ShouldTrigger report false instead of throwing when it is
                // used inside lock.
                if (m_timerLock == null)
                {
                    AlertsLogger.Debug("[Thread: {0}] The locking object is null.", System.Threading.Thread.CurrentThread.ManagedThreadId);
                    return false;
                }
                    
                lock (m_timerLock)
                {
                    DateTimeOffset currentTime = DateTimeOffset.Now;
                    // With a zero interval the timer is one-shot. It fires once at or after
                    // TargetTime and then sets itself to MinValue, which means never again.
                    if (RepeatIntervalLength == 0)
                    {
                        if (TargetTime == DateTimeOffset.MinValue || currentTime < TargetTime)
                            return false;
                        TargetTime = DateTimeOffset.MinValue;
                        return true;
                    }

                    // Before TargetTime, this returns false without changing the timer.
                    if (currentTime < TargetTime)
                        return false;//we are not there, yet

                    // Missed periods are skipped and fire only once. For example, with TargetTime
                    // 10:00, a 5 minute interval and now 10:12, this fires once and the next
                    // TargetTime is 10:15. A negative interval would make this loop run forever.
                    while (TargetTime <= currentTime)//target time is in the past, need to set it to an upcoming action
                    {
                        TargetTime = TargetTime.AddTimeUnits(RepeatIntervalLength, RepeatIntervalUnit);
                    }
                    return true;//targetTime is now(or was in the past, we have to take action)
                }
            }
        }

        #region Overrides of IExtensibleDataObject

        /// <summary>
        /// Gets or sets the data used in extended serialization.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }

        #endregion

        /// <summary>
        /// This recreates the lock that deserialization leaves as null.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext c)
        {
            m_timerLock = new object();
        }

        public void CopyFrom(AlertTimer model)
        {
            // Only the schedule fields are copied. ExtensionData is not copied, and the copy keeps
            // its own lock.
            TargetTime = model.TargetTime;
            RepeatIntervalLength = model.RepeatIntervalLength;
            RepeatIntervalUnit = model.RepeatIntervalUnit;
        }
    }
}

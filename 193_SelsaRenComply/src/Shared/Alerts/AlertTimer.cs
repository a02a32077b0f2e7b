namespace SelsaRen.Comply.Shared.Alerts
{
    using System;
    using System.Runtime.Serialization;
    using System.Threading;

    /// <summary>
    /// Represents the alert timer which checks
    /// if it is time for monitor to do its job.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AlertTimer
    {
        /// <summary>
        /// Not a data member, so it is null after data contract restore until OnDeserialized makes
        /// a new one.
        /// </summary>
        private object m_timerLock = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="AlertTimer"/> class.
        /// </summary>
        /// <param name="startTime">The start time when alerts will be checked.</param>
        /// <param name="timeSpan">The span at which alerts are checked.</param>
        public AlertTimer(DateTimeOffset startTime, TimeSpan timeSpan = default(TimeSpan))
        {
            // A zero span, the default, makes this a one-time timer.
            TimeSpan = timeSpan;
            TargetTime = startTime;
        }

        public AlertTimer()
        { }

        /// <summary>
        /// Gets or sets the duration during which alerts are considered.
        /// Held here so that once the timer is restored from the store,
        /// this value will be correct, not recalculated on monitor restore.
        /// </summary>
        [DataMember]
        public TimeSpan TimeSpan { get; set; }

        /// <summary>
        /// Gets or sets the target time when the monitor should do its job.
        /// </summary>
        [DataMember]
        public DateTimeOffset TargetTime { get; set; }

        /// <summary>
        /// Gets the if it is time when alert should be checked if it has to raise.
        /// </summary>
        public bool ShouldTrigger
        {
            get
            {
                // Returns false instead of throwing when the lock was not rebuilt after restore.
                if (m_timerLock == null)
                {
                    AlertsLogger.Debug("[Thread: {0}] The locking object is null.", Thread.CurrentThread.ManagedThreadId);
                    return false;
                }

                // The lock makes the check and the move of TargetTime one step, so two threads
                // cannot both fire on the same expiry.
                lock (m_timerLock)
                {
                    DateTimeOffset currentTime = DateTimeOffset.Now;

                    // One-time timer
                    if (TimeSpan == TimeSpan.Zero)
                    {
                        // MinValue marks a one-time timer that has already fired, so it never
                        // fires again.
                        if (TargetTime == DateTimeOffset.MinValue || currentTime < TargetTime)
                        {
                            return false;
                        }

                        TargetTime = DateTimeOffset.MinValue;
                        return true;
                    }
                    else if (currentTime < TargetTime)        // Timer hasn't expired yet
                    {
                        return false;
                    }

                    // While the target time is during this period, move on to the next
                    while (TargetTime <= currentTime)
                    {
                        TargetTime = TargetTime.Add(TimeSpan);
                    }

                    return true;
                }
            }
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext c)
        {
            // Object creation is skipped during restore, so the field initializer never runs and
            // the lock has to be made here.
            m_timerLock = new object();
        }
    }
}

using System;
using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared.Alerts
{
    /// <summary>
    /// Token bucket throttle (to throttle similar alerts with the same data within some period)
    /// </summary>
    [Serializable]
    [DataContract]
    public class Throttle
    {
        /// <summary>
        /// Initializes a new instance of Throttle
        /// </summary>
        public Throttle()
        {
        }

        /// <summary>
        /// Initializes a new instance of Throttle
        /// </summary>
        /// <param name="maxNumberOfEvents">Max number of events</param>
        /// <param name="timeSpan">Time span</param>
        public Throttle(int maxNumberOfEvents, TimeSpan timeSpan)
        {
            // The bucket starts full, so up to maxNumberOfEvents activities pass right away before
            // throttling begins.
            m_timeSpanInSeconds = timeSpan.TotalSeconds;
            m_tokenLimit = maxNumberOfEvents;
            m_numberOfTokens = m_tokenLimit;
            m_lastRefillDate = DateTimeOffset.Now;
        }
        
        /// <summary>
        /// Call this member for each triggered action
        /// </summary>
        public void RegisterActivity()
        {
            this.RefillBucket();
            // Each activity takes one token, and the count is clamped at zero so a burst cannot
            // push it into debt.
            m_numberOfTokens--;

            if (m_numberOfTokens < 0)
            {
                m_numberOfTokens = 0;
            }
        }

        /// <summary>
        /// Timestamp of last time number of events are refilled
        /// </summary>
        [DataMember]
        private DateTimeOffset m_lastRefillDate;

        /// <summary>
        /// Number of currently available events
        /// </summary>
        [DataMember]
        private double m_numberOfTokens;

        /// <summary>
        /// Length of the refill window in seconds; the whole limit is restored over one such
        /// window.
        /// </summary>
        [DataMember]
        private double m_timeSpanInSeconds;

        [DataMember]
        private double m_tokenLimit;

        [DataMember]
        private object m_lock = new object();

        private void RefillBucket()
        {
            lock (m_lock)
            {
                // Tokens come back in proportion to the time elapsed. For example, with a limit of
                // 10 over 60 s, 30 s refills 5 tokens. A zero time span divides by zero here.
                this.m_numberOfTokens +=
                    (DateTimeOffset.Now - this.m_lastRefillDate).TotalSeconds *
                    (this.m_tokenLimit / this.m_timeSpanInSeconds);

                // The count is capped at the limit, so long idle periods never allow a burst
                // larger than maxNumberOfEvents.
                if (m_numberOfTokens > m_tokenLimit)
                {
                    m_numberOfTokens = m_tokenLimit;
                }

                // The refill time is reset on every call, so elapsed time is never counted twice.
                m_lastRefillDate = DateTimeOffset.Now;
            }
        }

        /// <summary>
        /// True if new cause shouldn't increase the number of alerts generated in the period.
        /// </summary>
        public bool ShouldSlowDown
        {
            get
            {
                //We are turning off throtlling if clients sets limit to 0
                if(this.m_tokenLimit == 0) 
                    return false;

                // Reading this property also refills the bucket, so it changes state.
                this.RefillBucket();
                // One whole token is needed to proceed; a partly refilled bucket still says to
                // slow down.
                return this.m_numberOfTokens < 1;
            }
        }
    }
}

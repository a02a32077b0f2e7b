using System;
using System.Runtime.Serialization;
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit.Shared.Alerts
{
    /// <summary>
    /// Class Throttle is used to decide whether to dispatch a report or not
    /// </summary>
    [Serializable]
    [DataContract]
    public class Throttle
    {
        /// <summary>
        /// Token-bucket state: the current token count and the time of the last refill.
        /// </summary>
        [DataMember]
        DateTimeOffset m_lastRefillDate;
        [DataMember]
        double m_numberOfTokens;
        [DataMember]
        double m_timeSpanInSeconds;
        [DataMember]
        double m_tokenLimit;
        [DataMember]
        object m_lock = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="Throttle" /> class.
        /// </summary>
        public Throttle()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Throttle" /> class.
        /// </summary>
        /// <param name="maxNumberOfEvents">The maximum number of events.</param>
        /// <param name="timeSpan">The time span.</param>
        public Throttle(int maxNumberOfEvents, TimeSpan timeSpan)
        {
            m_timeSpanInSeconds = timeSpan.TotalSeconds;
            m_tokenLimit = maxNumberOfEvents;
            m_numberOfTokens = m_tokenLimit;
            m_lastRefillDate = DateTimeOffset.Now;
        }
        /// <summary>
        /// Gets a value indicating whether [should slow down].
        /// </summary>
        /// <value>
        /// <c>true</c> if [should slow down]; otherwise, <c>false</c>.
        /// </value>
        public bool ShouldSlowDown
        {
            get
            {
                //throttling is disabled, keep going
                if ((int)m_tokenLimit == 0)
                    return false;

                RefillBucket();
                if (m_numberOfTokens < 1)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Registers the activity.
        /// </summary>
        public void RegisterActivity()
        {
            RefillBucket();
            m_numberOfTokens--;
            // The count never goes below zero, so a burst does not build up a debt.
            if (m_numberOfTokens < 0)
            {
                m_numberOfTokens = 0;
            }
        }
        private void RefillBucket()
        {
            lock (m_lock)
            {
                // Adds tokens at tokenLimit/timeSpan per second. For example, 10 events per 60 s
                // refills about 0.167 per second, so 30 idle seconds add 5 tokens. The count is
                // capped at the limit.
                m_numberOfTokens += (DateTimeOffset.Now - m_lastRefillDate).TotalSeconds * (m_tokenLimit / m_timeSpanInSeconds);
                if (m_numberOfTokens > m_tokenLimit)
                {

                    m_numberOfTokens = m_tokenLimit;
                }

                m_lastRefillDate = DateTimeOffset.Now;
            }
        }
    }
}

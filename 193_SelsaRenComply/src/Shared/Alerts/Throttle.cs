/*
 * Limits event rate with a token bucket that starts full and refills continuously at the limit per
 * time span, capped at the limit. RegisterActivity spends one token and ShouldSlowDown reports
 * true while fewer than one token remains; both refill first, so time elapsed since the last call
 * is credited before each check.
 */
using System;
using System.Runtime.Serialization;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Shared.Alerts
{
    /// <summary>
    ///   Token Bucket implementation
    ///   Get Token = ShouldSlowDown
    /// </summary>
    [DataContract]
    [Serializable]
    public class Throttle
    {
        public Throttle()
        {
        }
        public Throttle(int maxNumberOfEvents, TimeSpan timeSpan)
        {
            this.m_timeSpanInSeconds = timeSpan.TotalSeconds;
            this.m_tokenLimit = maxNumberOfEvents;
            this.m_numberOfTokens = this.m_tokenLimit;
            m_lastRefillDate = DateTimeOffset.Now;
        }

        [DataMember]
        DateTimeOffset m_lastRefillDate;
        [DataMember]
        double m_numberOfTokens;
        [DataMember]
        double m_timeSpanInSeconds;
        [DataMember]
        double m_tokenLimit;

        [DataMember] 
        private object m_lock = new object();
        
        /// <summary>
        ///  Call this method when executing your method to register usage
        /// </summary>
        public void RegisterActivity()
        {
            RefillBucket();

            m_numberOfTokens -= 1;
            
            // Clamping at zero means a burst of activity leaves the bucket empty rather than in
            // debt, so recovery starts at once.
            if (m_numberOfTokens < 0)
            {
                m_numberOfTokens = 0;
            }
        }

        private void RefillBucket()
        {
            lock (m_lock)
            {
                // Refill is proportional to elapsed seconds: with a limit of 10 per 60 seconds, 30
                // seconds since the last refill adds 5 tokens.
                m_numberOfTokens += (DateTimeOffset.Now - m_lastRefillDate).TotalSeconds * (m_tokenLimit / m_timeSpanInSeconds);

                if (m_numberOfTokens > m_tokenLimit)
                    m_numberOfTokens = m_tokenLimit;
                m_lastRefillDate = DateTimeOffset.Now;
            }
        }

        /// <summary>
        /// Call this method to determine whether the execution should delay or proceed 
        /// </summary>
        public bool ShouldSlowDown
        {
            get
            {
                // A limit that truncates to zero turns throttling off, which also covers a
                // default-constructed instance whose fields are all zero.
                if ((int)m_tokenLimit == 0)
                {
                    return false;
                }
                RefillBucket();
                if (m_numberOfTokens < 1)
                    return true;
                return false;
            }
        }
    }
}

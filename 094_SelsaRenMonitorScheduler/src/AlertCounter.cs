/*
 * Keeps a sliding window of recent alert severities and reports each severity tier at most once
 * until Reset. AddAlert adds severities to the window, and HasAlert reads the smallest severity in
 * it, returning that severity only if its raised flag is not yet set. Once all three flags are
 * set, AddAlert clears the window instead of adding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Monitor.Shared.CRD.Types;

namespace SelsaRen.Monitor.Scheduler
{
    public class AlertCounter
    {
        public AlertCounter()
        {
            Reset();
        }

        /// <summary>
        /// With the default of int.MaxValue the window never trims until a caller lowers it.
        /// </summary>
        public int RequiredNumberOfAlerts { get; set; } = int.MaxValue;

        public bool AlertLowRaised { get; set; }

        public bool AlertMediumRaised { get; set; }

        public bool AlertHighRaised { get; set; }

        public DateTimeOffset AlertStarted { get; set; }

        public DateTimeOffset AlertCurrent { get; set; }
        private Queue<AlertSeverity> m_alertSequence = new Queue<AlertSeverity>();

        /// <summary>
        /// Gives None for an empty window; otherwise the smallest enum value present decides.
        /// </summary>
        public AlertSeverity LowestLevelAlert => !m_alertSequence.Any() ? AlertSeverity.None : m_alertSequence.Min();

        /// <summary>
        /// Raising a tier also sets every lower flag, so a later drop to Low or Medium returns
        /// None; e.g. window {High, High} returns High once, then None.
        /// </summary>
        public AlertSeverity HasAlert()
        {
            AlertSeverity currentAlert = LowestLevelAlert;
            switch (currentAlert)
            {
                case AlertSeverity.Low:
                    if (!AlertLowRaised)
                    {
                        AlertLowRaised = true;
                        return AlertSeverity.Low;
                    }
                    break;
                case AlertSeverity.Medium:
                    if (!AlertMediumRaised)
                    {
                        AlertLowRaised = AlertMediumRaised = true;
                        return AlertSeverity.Medium;
                    }
                    break;
                case AlertSeverity.High:
                    if (!AlertHighRaised)
                    {
                        AlertLowRaised = AlertMediumRaised = AlertHighRaised = true;
                        return AlertSeverity.High;
                    }
                    break;
            }

            return AlertSeverity.None;
        }

        public int NumberOfAlerts()
        {
            return m_alertSequence.Count();
        }
        public void Reset()
        {
            AlertLowRaised = AlertMediumRaised = AlertHighRaised = false;
            m_alertSequence.Clear();
            AlertStarted = DateTimeOffset.Now;
            AlertCurrent = DateTimeOffset.Now;
        }

        internal void AddAlert(AlertSeverity severity)
        {
            AlertCurrent = DateTimeOffset.Now;
            // With every flag set, new alerts are dropped and the window emptied, so
            // LowestLevelAlert stays None until Reset.
            if (AlertLowRaised && AlertMediumRaised && AlertHighRaised)
            {
                m_alertSequence.Clear();
                return;
            }

            m_alertSequence.Enqueue(severity);
            // Drops the oldest entry past the limit; e.g. limit 3, a fourth alert removes the
            // first.
            if (m_alertSequence.Count() > RequiredNumberOfAlerts)
            {
                m_alertSequence.Dequeue();
            }
        }
    }
}

/*
 * Filters batches of trace events through the shared EventFilteringManager, using a CachedFilter
 * built from the manager actor's auditing filter conditions. Any events that pass the filter are
 * also handed to the alerts actor. Started subscribes to configuration changes and builds the
 * first filter, and Stopped unsubscribes. Each configuration change replaces the filter through
 * the actor's Invoke, so later batches use the new conditions.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Audit.Processor.Core;
using SelsaRen.Audit.Processor.Distributed.Trace;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Packages;
using SelsaRen.Common.Logging;

#endregion

namespace SelsaRen.Audit.Processor.Distributed
{
    public class EventFilteringActor : WorkerActor<DistributedMangerActor>
    {
        private CachedFilter m_cachedFilter;

        public EventFilteringActor(DistributedMangerActor manager) : base(manager)
        {
        }

        /// <summary>
        /// The filtered result is materialised with ToList, so the filtering runs once and the same
        /// list feeds both the alert check and the return value. Alerts are raised only when at
        /// least one event passed. The alert actor receives new AuditEvent instances built from
        /// each result.
        /// </summary>
        public IEnumerable<AuditEvent> ProcessEvents(List<TraceEvent> events)
        {
            var auditList = EventFilteringManager.Instance
                .FilterEvents(events, m_cachedFilter).ToList();

            if (auditList.Count() > 0)
            {
                //Check and Send Alerts
                ManagerActor.AlertsDistributedActor.CheckDataAlerts(
                    auditList.Select(a => new AuditEvent(a)), false);
            }
            return auditList;
        }

        protected override void Started()
        {
            // Subscribing before the filter is built means a change raised during startup still
            // leads to a rebuild.
            ManagerActor.ConfigurationChanged += ManagerActor_ConfigurationChanged;
            PrepareFilter();
        }

        protected override void Stopped()
        {
            ManagerActor.ConfigurationChanged -= ManagerActor_ConfigurationChanged;
        }

        void ManagerActor_ConfigurationChanged(object sender, EventArgs e)
        {
            // The rebuild runs inside the actor's Invoke rather than directly in the event
            // handler, so m_cachedFilter is replaced through the actor.
            Invoke(() =>
            {
                Logger.Info("EventFilteringActor filter changing due to configuration change");
                PrepareFilter();
            }, false);
        }

        private void PrepareFilter()
        {
            m_cachedFilter = new CachedFilter(
                    ManagerActor.Configuration.AuditingConfiguration.FilterConditions, true);
        }
    }
}

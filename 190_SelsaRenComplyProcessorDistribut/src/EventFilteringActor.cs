/*
 * Filters incoming trace events against the auditing filter conditions from the manager's
 * configuration and forwards any events that pass to the distributed alerts actor for data-alert
 * checks. The filter is built once in Started and rebuilt whenever the manager raises
 * ConfigurationChanged. ProcessEvents reads the cached filter inside Invoke, and the rebuild also
 * runs through Invoke.
 */
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Processor.Distributed.Trace;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Packages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SelsaRen.Comply.Processor.Distributed
{
    public class EventFilteringActor : WorkerActor<DistributedMangerActor>
    {
        /// <summary>
        /// Replaced as a whole by PrepareFilter and never modified in place; ProcessEvents reads it
        /// through Invoke.
        /// </summary>
        private CachedFilter m_cachedFilter;

        public EventFilteringActor(DistributedMangerActor manager)
            : base(manager)
        {
        }

        protected override void Started()
        {
            // The handler is detached in Stopped, so configuration changes after stop no longer
            // rebuild the filter.
            ManagerActor.ConfigurationChanged += ManagerActor_ConfigurationChanged;
            PrepareFilter();
        }

        protected override void Stopped()
        {
            ManagerActor.ConfigurationChanged -= ManagerActor_ConfigurationChanged;
        }

        public Task<IEnumerable<AuditEvent>> ProcessEvents(List<TraceEvent> events)
        {
            return Invoke<IEnumerable<AuditEvent>>(() =>
                {
                    List<AuditEvent> result = DistributedCore.FilterEvents(events, m_cachedFilter).ToList();
                    // Alerts are only checked when at least one event passed the filter, so an
                    // empty batch makes no alerts call.
                    if (result.Count > 0)
                        ManagerActor.AlertsDistributedActor.CheckDataAlerts(result.Select(a => new AuditEvent(a)));
                    return result;
                });
        }

        private void ManagerActor_ConfigurationChanged(object sender, EventArgs e)
        {
            // Routed through Invoke so the event handler, which the manager raises, does not
            // rebuild the filter outside the actor's own calls.
            Invoke(() =>
                {
                    LogHelper.Log("EventFilteringActor filter changing due to configuration change");
                    PrepareFilter();
                });
        }

        private void PrepareFilter()
        {
            IEnumerable<Condition> filterToUse = FilterConditionsToApexLogic(ManagerActor.Configuration.AuditingConfiguration.FilterConditions);
            m_cachedFilter = new CachedFilter(filterToUse);
        }

        /// <summary>
        /// A condition on DatabaseName is kept only if it has child conditions and one of them is
        /// an Operation condition with at least one value; a bare database condition is dropped.
        /// Every condition on any other property is kept. Example: DatabaseName with a child
        /// Operation holding no values is dropped.
        /// </summary>
        private IEnumerable<Condition> FilterConditionsToApexLogic(IEnumerable<Condition> conditions)
        {
            string databasePropertyName = _<AuditEvent>.GetName(p => p.DatabaseName);
            string operationPropertyName = _<AuditEvent>.GetName(p => p.Operation);
            return conditions.Where(c =>
                {
                    if (c.PropertyName == databasePropertyName)
                    {
                        if (c.HasChildren)
                        {
                            Condition operConstraint = c.NextConditions.FirstOrDefault(s => s.PropertyName == operationPropertyName);
                            if (operConstraint != null && operConstraint.Values.Count > 0)
                                return true;
                            return false;
                        }
                        else
                            return false;
                    }
                    return true;
                });
        }
    }
}

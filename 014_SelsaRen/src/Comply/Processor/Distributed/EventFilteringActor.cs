using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Processor.Distributed.Trace;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Packages;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Comply.Processor.Distributed
{
    /// <summary>
    /// Filters captured trace events with a filter rebuilt on each configuration change, and passes
    /// the filtered events to data alert checks.
    /// </summary>
    public class EventFilteringActor : WorkerActor<DistributedMangerActor>
    {
        #region Private Fields
        private CachedFilter m_cachedFilter;
        #endregion

        #region Constructors
        public EventFilteringActor(DistributedMangerActor manager) : base(manager)
        { }
        #endregion

        #region Override methods
        protected override void Started()
        {
            base.ManagerActor.ConfigurationChanged += ManagerActor_ConfigurationChanged;
            // Builds the filter straight away so ProcessEvents has one before any configuration
            // change arrives.
            PrepareFilter();
        }

        protected override void Stopped()
        {
            // Unsubscribes so a stopped actor no longer rebuilds its filter.
            base.ManagerActor.ConfigurationChanged -= ManagerActor_ConfigurationChanged;
        }
        #endregion

        #region Public methods
        public IEnumerable<AuditEvent> ProcessEvents(List<TraceEvent> events)
        {
            var result = EventFilteringManager.Instance.FilterEvents(events, m_cachedFilter).ToList();
            if (result.Count > 0)
            {
                // Alert checks run only when at least one event passes the filter.
                base.ManagerActor.AlertsDistributedActor.CheckDataAlerts(result.Select(a => new AuditEvent(a)), false);
            }
            return result;
        }

        #endregion

        #region Event handler - ManagerActor
        private void ManagerActor_ConfigurationChanged(object sender, EventArgs e)
        {
            // The rebuild is queued through Invoke rather than run on the thread that raises the
            // event.
            base.Invoke(new Action(() =>
            {
                LogHelper.Log("EventFilteringActor filter changing due to configuration change");
                PrepareFilter();
            }), false);
        }
        #endregion

        #region Helpers

        private void PrepareFilter()
        {
            var filterConditions = FilterConditionsToApexLogic(base.ManagerActor.Configuration.ActiveAuditingConfiguration, base.ManagerActor.Configuration.Data.CurrentAuditType);
            m_cachedFilter = new CachedFilter(filterConditions, true);
        }

        //HACK HERE: We need to check this because filtering is not exact and is based on SQL strings. For instance:
        //Filter1: MyApp -> ALL
        //Filter2: Please send only reads that have SELECT in operation
        //Trace will exclude other events, because of filter1. Such as table modification, and RiskAssessment instance wanted to check that
        //We don't have access to writes from RiskAssessment instance settings from here, because data is obsolete from yesterday.
        //So, we'll transform ALL to SELECT%WRITE conditions explicitly here for RiskAssessment instance.
        //This is ugly HACK.
        private IEnumerable<Condition> FilterConditionsToApexLogic(AuditingConfiguration config, AuditType type)
        {
            var conditions = config.FilterConditions;
            // Only BasicAuditing with at least two conditions is rewritten; other audit types get
            // the configured conditions unchanged.
            if (type != AuditType.BasicAuditing || conditions.Count() < 2)
                return conditions;

            //We are entering into hack here.
            var allCon = conditions.FirstOrDefault();
            // At least two top-level conditions are present here, so firstCond is not null.
            var firstCond = conditions.Skip(1).FirstOrDefault();
            var firstChild = firstCond.NextConditions.FirstOrDefault();
            var similarConditions = firstCond.NextConditions.Skip(1).Where(c => IsAuditEventProperty(c, p => p.DatabaseName)).ToList();

            var finalConditions = new List<Condition>();

            // A condition with no values is dropped; the children are then attached to the last
            // condition kept, or to the top level when neither is kept.
            if (allCon.Values.Count > 0)
                finalConditions.Add(allCon);

            if (firstCond.Values.Count > 0)
                finalConditions.Add(firstCond);

            var list = finalConditions;
            if (finalConditions.Count > 0)
            {
                list = finalConditions.LastOrDefault().NextConditions;
                // Clears the kept condition's own child list in place, so the configuration object
                // shared with ActiveAuditingConfiguration is changed too.
                list.Clear();
            }

            list.Add(firstChild);
            list.AddRange(similarConditions);

            return finalConditions;
        }

        private static bool IsAuditEventProperty(Condition c, System.Linq.Expressions.Expression<Func<AuditEvent, object>> property)
        {
            // Returns true for any condition not on the given property; a condition on it counts
            // only if it has children with a non-empty Operation subcondition.
            if (c.IsAuditEventProperty(property))
            {
                if (c.HasChildren)
                {
                    var t = c.NextConditions.FirstOrDefault(s => s.IsAuditEventProperty(p => p.Operation));
                    // if the database has child objects then it should contain the Operation subcondition
                    return t != null && t.Values.Count > 0;
                }
                return false;
            }
            return true;
        }
        #endregion
    }
}

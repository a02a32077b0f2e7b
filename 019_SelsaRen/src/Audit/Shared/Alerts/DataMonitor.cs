/*
 * Base for monitors that test a single AuditEvent against user-defined conditions. The conditions
 * are compiled once into a cached delegate. CheckAlertSpecificCondition evaluates it, then stores
 * either one report from PrepareReports or an empty list in Reports. The KnownType attributes let
 * the DataContractSerializer restore the two listed subclasses through base-typed references.
 */
using System;
using SelsaRen.Audit.Shared.Packages;
using SelsaRen.Audit.Shared.Helpers;
using SelsaRen.Audit.Shared.SystemStatus;
using SelsaRen.Common.Logging;
using SelsaRen.Audit.Shared.Types.Entities;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SelsaRen.Audit.Shared.Alerts
{
    [DataContract]
    [KnownType(typeof(AuditEventMonitor))]
    [KnownType(typeof(BeforeAfterAuditEventMonitor))]
    public abstract class DataMonitor : AlertsMonitor
    {
        [DataMember]
        [XmlIgnore]
        public IEnumerable<Condition> AlertConditions { get; set; }

        /// <summary>
        /// The compiled delegate is not persisted. After deserialization it is null and gets
        /// rebuilt on first access.
        /// </summary>
        [NonSerialized]
        private Func<AuditEvent, bool> m_condition;
        public Func<AuditEvent, bool> ConditionFunc
        {
            get
            {
                // Compiles on first access and caches the result. Later changes to AlertConditions
                // are not picked up, because the cache is never cleared.
                return m_condition ?? (m_condition = ExpressionHelper.CreateExpression(AlertConditions).Compile());
            }
        }
        protected DataMonitor()
        {

        }
        
        #region Overrides
        public override string BuildDefaultReportSubject(bool toggled = false)
        {
            return Properties.AlertingResources.DataAlert_DefaultSubject;
        }

        public override bool CheckAlertSpecificCondition(object observedData)
        {
            AuditEvent auditEvent = observedData as AuditEvent;
            if (auditEvent == null)
            {
                return false;
            }
            if (ConditionFunc(auditEvent))
            {
                Reports = PrepareReports(auditEvent);
            }
            else
            {
                Reports = new List<AlertReport>();
            }
            // The ConditionFunc call above has already assigned m_condition, so it is non-null
            // here. The predicate runs a second time on the same event.
            return m_condition(auditEvent);
        }

        /// <summary>
        /// Returns null for anything that is not an AuditEvent, otherwise exactly one report.
        /// </summary>
        public override List<AlertReport> PrepareReports(object observedData)
        {
            AuditEvent auditEvent = observedData as AuditEvent;
            if (auditEvent == null)
            {
                return null;
            }
            
            List<AlertReport> result = new List<AlertReport>();
            // TriggeredOn comes from the event's start time instead of the constructor's current
            // time, and EventId ties the report to that event.
            AlertReport report = new AlertReport()
            {
                AlertId = Id,
                AlertName = Name,
                InstanceId = InstanceId,
                TriggeredOn = auditEvent.StartTime,
                EventId = auditEvent.Id,
                Options = FillOptions(ReportOptions, auditEvent)
            };
            result.Add(report);
            return result;
        }
        #endregion Overrides
    }
}

/*
 * Base for monitors that test each audit event against a set of conditions. The conditions are
 * compiled once into a delegate and kept, and a matching event produces exactly one report whose
 * options are filled from that event.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Packages;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Shared.Alerts
{
	[DataContract]
	[KnownType(typeof(AuditEventMonitor))]
	[KnownType(typeof(BeforeAfterAuditEventMonitor))]
	public abstract class DataMonitor : AlertsMonitor
	{
		/// <summary>
		/// Not a DataMember, so a deserialized copy compiles the conditions again on first use.
		/// Changing AlertConditions after the first use does not recompile the delegate.
		/// </summary>
		[NonSerialized]
		private Func<AuditEvent, bool> m_condition;

		[DataMember]
		public IEnumerable<Condition> AlertConditions
		{
			get; set;
		}

		public Func<AuditEvent, bool> Condition
		{
			get { return m_condition ?? (m_condition = ExpressionHelper.CreateExpression(AlertConditions).Compile()); }
		}

		public override string BuildDefaultReportSubject(bool toggled = false)
		{
			return Resources.AlertingResources.DataAlert_DefaultSubject;
		}

		/// <summary>
		/// Data that is not an AuditEvent returns false and leaves Reports untouched here. When
		/// this runs through CheckCondition, the base method then overwrites Reports again.
		/// </summary>
		public override bool CheckAlertSpecificCondition(object observedData)
		{
			AuditEvent auditEvent = observedData as AuditEvent;
			if(auditEvent == null)
			{
				return false;
			}

			bool result = Condition(auditEvent);
			if(result)
			{
				Reports = PrepareReports(auditEvent);
			}
			else
			{
				Reports = new List<AlertReport>();
			}

			return m_condition(auditEvent);
		}

		/// <summary>
		/// Returns null rather than an empty list for data that is not an AuditEvent. Otherwise it
		/// returns one report stamped with the event's start time and Id.
		/// </summary>
		public override List<AlertReport> PrepareReports(object observedData)
		{
			var auditEvent = observedData as AuditEvent;
			if(auditEvent == null)
			{
				return null;
			}

			var reports = new List<AlertReport>();

			var report = new AlertReport()
			{
				AlertId = Id,
				AlertName = Name,
				InstanceId = InstanceId,
				TriggeredOn = auditEvent.StartTime,
				EventId = auditEvent.Id,
				Options = FillOptions(ReportOptions, auditEvent)
			};
			reports.Add(report);

			return reports;
		}
	}
}

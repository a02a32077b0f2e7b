/*
 * Data monitor for audit events that carry before-and-after row values. It supplies the default
 * report body as a template with %Name% placeholders, and a ToString text that serves as the
 * alert's description and condition value. It declares fourteen event-specific variables and maps
 * each one from a BeforeAfterAuditEvent. The changed rows are turned into an indented text block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml.Serialization;
using SelsaRen.Comply.Shared.Alerts.Resources;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Packages;

namespace SelsaRen.Comply.Shared.Alerts
{
	[DataContract]
	[KnownType(typeof(OperationType))]
	public class BeforeAfterAuditEventMonitor : DataMonitor
	{
		/// <summary>
		/// Starts with no conditions.
		/// </summary>
		public BeforeAfterAuditEventMonitor() : this(new List<Condition>())
		{
		}

		/// <summary>
		/// The base constructor has already run and created ReportOptions with an empty title and
		/// summary. PrepareReportOptions therefore replaces both with the default subject and the
		/// body below.
		/// </summary>
		public BeforeAfterAuditEventMonitor(IEnumerable<Condition> conditions)
		{
			Name = "New before-after alert";
			AlertType = AlertType.BeforeAfterData;
			AlertConditions = conditions;
			Throttle = new Throttle(1, TimeSpan.FromMinutes(1));
			PrepareReportOptions();
		}

		/// <summary>
		/// The toggle argument is not used. AppendLine(Environment.NewLine) writes two line breaks,
		/// which leaves a blank line between items. After the table name only one break is written,
		/// so the changed-rows block follows directly. FillTemplate later replaces the %...%
		/// tokens.
		/// </summary>
		public override string BuildDefaultReportBody(bool toggle = false)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("Alert '%AlertName%' was triggered on instance '%FriendlyServerName%'.");
			sb.AppendLine(Environment.NewLine);
			sb.Append("Login name: '%LoginName%'.");
			sb.AppendLine(Environment.NewLine);
			sb.Append("Time: %StartTime%");
			sb.AppendLine(Environment.NewLine);
			sb.Append("Active database context: '%DatabaseName%'");
			sb.AppendLine(Environment.NewLine);
			sb.Append("Table name: '%TableName%'");
			sb.Append(Environment.NewLine);
			sb.Append("%ChangedRows%");
			sb.AppendLine(Environment.NewLine);
			sb.Append("Condition for this alert:");
			sb.Append(Environment.NewLine);
			sb.Append("'%AlertCondition%'");
			return sb.ToString();
		}

		/// <summary>
		/// The text returned here also becomes the %AlertCondition% value through Description. When
		/// it passes through GetStringValue it is cut to 300 characters.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append(string.Format(AlertingResources.UniversalAlertDescription1_Line1,
				ReportOptions.Severity.ToString().ToLower()));
			sb.AppendLine();
			// Puts each server's friendly name on its own line, indented by eight spaces.
			Servers.Select(p => p.GetFriendlyName()).Foreach(p => sb.AppendLine(" ".PadRight(8) + p));

			sb.Append(Environment.NewLine);
			sb.AppendLine("When the following conditions are met:");
			sb.Append(AlertingExtensions.BuildConditionsDescription(AlertConditions, 0, 2));

			// The case-sensitivity note is added if at least one condition is case sensitive.
			if(AlertConditions.Any(c => c.IsCaseSensitive))
			{
				sb.AppendLine();
				sb.AppendLine("Case sensitive comparison will be used for string values");
			}

			// The email section appears only when the notification flags include ByEmail.
			if(ReportOptions.NotificationOptions.HasFlag(InformMe.ByEmail))
			{
				sb.Append(Environment.NewLine);
				sb.AppendLine(AlertingResources.Alert_Description_Email);
				sb.Append(" ".PadRight(8) + ReportOptions.EmailTo);
			}

			return sb.ToString();
		}

		/// <summary>
		/// These fourteen types must match the keys that MapAlertSpecificLiveValuesToVariables
		/// returns for a BeforeAfterAuditEvent, so that FillTemplate finds a value for each one.
		/// </summary>
		internal override List<AlertingVariable> CreateAlertSpecificVariables()
		{
			List<AlertingVariable> returnList = new List<AlertingVariable>
			{
				new AlertingVariable(AlertingVariableType.AuditEventError),
				new AlertingVariable(AlertingVariableType.AuditEventOperationType),
				new AlertingVariable(AlertingVariableType.AuditEventId),
				new AlertingVariable(AlertingVariableType.AuditEventStartTime),
				new AlertingVariable(AlertingVariableType.AuditEventApplicationName),
				new AlertingVariable(AlertingVariableType.AuditEventClientHostName),
				new AlertingVariable(AlertingVariableType.AuditEventLoginName),
				new AlertingVariable(AlertingVariableType.AuditEventDatabaseName),
				new AlertingVariable(AlertingVariableType.AuditEventSchemaName),
				new AlertingVariable(AlertingVariableType.AuditEventObjectName),
				new AlertingVariable(AlertingVariableType.AuditEventTransactionId),
				new AlertingVariable(AlertingVariableType.AuditEventTextData),
				new AlertingVariable(AlertingVariableType.BaAuditEventTableName),
				new AlertingVariable(AlertingVariableType.BaAuditEventChangedRows)
			};

			return returnList;
		}

		/// <summary>
		/// Any other data type gives an empty dictionary, so none of the fourteen event variables
		/// gets a value.
		/// </summary>
		internal override Dictionary<AlertingVariableType, string> MapAlertSpecificLiveValuesToVariables(object observedData)
		{
			BeforeAfterAuditEvent auditEvent = observedData as BeforeAfterAuditEvent;

			if(auditEvent == null)
			{
				return new Dictionary<AlertingVariableType, string>();
			}

			var mapping = new Dictionary<AlertingVariableType, string>
			{
				{ AlertingVariableType.AuditEventError, GetStringValue(auditEvent.Error) },
				{ AlertingVariableType.AuditEventOperationType, GetStringValue(auditEvent.Operation) },
				{ AlertingVariableType.AuditEventStartTime, GetStringValue(auditEvent.StartTime) },
				{ AlertingVariableType.AuditEventId, GetStringValue(auditEvent.Id) },
				{ AlertingVariableType.AuditEventApplicationName, GetStringValue(auditEvent.ApplicationName) },
				{ AlertingVariableType.AuditEventClientHostName, GetStringValue(auditEvent.ClientHostName) },
				{ AlertingVariableType.AuditEventLoginName, GetStringValue(auditEvent.LoginName) },
				{ AlertingVariableType.AuditEventDatabaseName, GetStringValue(auditEvent.DatabaseName) },
				{ AlertingVariableType.AuditEventSchemaName, GetStringValue(auditEvent.SchemaName) },
				{ AlertingVariableType.AuditEventObjectName, GetStringValue(auditEvent.ObjectName) },
				{ AlertingVariableType.AuditEventTransactionId, GetStringValue(auditEvent.TransactionId) },
				{ AlertingVariableType.AuditEventTextData, GetStringValue(auditEvent.TextData) },
				{ AlertingVariableType.BaAuditEventTableName, GetStringValue(auditEvent.TableName) },
				{ AlertingVariableType.BaAuditEventChangedRows, GetChangedRows(auditEvent) }
			};

			return mapping;
		}

		/// <summary>
		/// Returns an empty string when there are no rows. For example, two rows with one column
		/// each give "Row change 1/2:" followed by tab-indented Column, Before and After lines,
		/// then a blank line, then "Row change 2/2:" and its lines. Trailing whitespace is trimmed.
		/// Rows is enumerated twice, once for the count and once for the loop.
		/// </summary>
		private string GetChangedRows(BeforeAfterAuditEvent beforeAfterAuditEvent)
		{
			if(beforeAfterAuditEvent == null	|| beforeAfterAuditEvent.Rows == null	|| !beforeAfterAuditEvent.Rows.Any())
			{
				return string.Empty;
			}

			StringBuilder builder = new StringBuilder();

			int currentChangedIndex = 1;
			int totalChangesCount = beforeAfterAuditEvent.Rows.Count();

			foreach(BeforeAfterRow beforeAfterRow in beforeAfterAuditEvent.Rows)
			{
				builder.Append($"Row change {currentChangedIndex}/{totalChangesCount}:");

				foreach(BeforeAfterValue beforeAfterValue in beforeAfterRow.Values)
				{
					builder.Append($"\r\n\tColumn: '{beforeAfterValue.Column}'\r\n\t\tBefore: '{beforeAfterValue.BeforeValue}'\r\n\t\tAfter: '{beforeAfterValue.Value}'");
					builder.Append("\r\n");
				}

				++currentChangedIndex;
				builder.Append("\r\n");
			}

			return builder.ToString().TrimEnd();
		}
	}
}

/*
 * Defines the alert monitor for before/after data changes. The constructors set its name, alert
 * type, conditions and throttle, then prepare its report options. BuildDefaultReportBody returns a
 * template of placeholder tokens, and CreateAlertSpecificVariables names the variable types this
 * alert adds. MapAlertSpecificLiveValuesToVariables fills those same types from an observed
 * BeforeAfterAuditEvent, using GetChangedRows to render the row changes as one text block.
 * ToString gives a readable summary of severity, servers, conditions and email target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using SelsaRen.Audit.Shared.Alerts.Monitors;
using SelsaRen.Audit.Shared.Event;

namespace SelsaRen.Audit.Shared.Alerts
{
    [DataContract]
    [KnownType(typeof(OperationType))]
    public class BeforeAfterAuditEventMonitor : DataMonitor
    {
        #region Constructor

        /// <summary>
        /// The parameterless constructor starts with an empty condition list, so the alert has no
        /// conditions until some are assigned.
        /// </summary>
        public BeforeAfterAuditEventMonitor()
            : this(new List<Condition>())
        {
        }

        public BeforeAfterAuditEventMonitor(IEnumerable<Condition> conditions)
        {
            Name = Properties.AlertingResources.BeforeAfterAlert_DefaultName;
            AlertType = AlertType.BeforeAfterData;
            AlertConditions = conditions;
            Throttle = new Throttle(1, TimeSpan.FromMinutes(1));
            PrepareReportOptions();
        }

        #endregion

        public override string BuildDefaultReportBody(bool toggle = false)
        {
            var tempDefaultBody = new StringBuilder();

            // Every token in this template must match the string AlertingVariable produces for its
            // type. %TableName% and %ChangedRows% come from the Ba variable types listed in
            // CreateAlertSpecificVariables.
            tempDefaultBody.Append(@"Alert '%AlertName%' was triggered on instance '%FriendlyServerName%'." +
                                   Environment.NewLine + Environment.NewLine + @"Login name: '%LoginName%'." + Environment.NewLine + Environment.NewLine + @"Time: %StartTime%" + Environment.NewLine + Environment.NewLine + @"Active database context: '%DatabaseName%'" + Environment.NewLine + Environment.NewLine + @"Table name: '%TableName%'");

            tempDefaultBody.Append(Environment.NewLine);
            // The changed-rows token sits on its own line because the value GetChangedRows builds
            // spans several lines.
            tempDefaultBody.Append("%ChangedRows%");
            tempDefaultBody.Append(Environment.NewLine + Environment.NewLine + @"Condition for this alert:");
            tempDefaultBody.Append(Environment.NewLine);
            tempDefaultBody.Append(@"'%AlertCondition%'");

            return tempDefaultBody.ToString();
        }

        public override string ToString()
        {
            var alertDescription = new StringBuilder();

            alertDescription.Append(string.Format(Properties.AlertingResources.UniversalAlertDescription1_Line1, ReportOptions.Severity.ToString().ToLower()));

            alertDescription.AppendLine();

            // Each server is listed on its own line. " ".PadRight(8) is eight spaces, so a server
            // named SRV1 appears as "        SRV1".
            foreach (var item in Servers.Select(p => p.GetFriendlyName()))
            {
                alertDescription.AppendLine(" ".PadRight(8) + item);
            }

            alertDescription.AppendLine();
            alertDescription.AppendLine("When the following conditions are met:");
            alertDescription.Append(AlertConditions.BuildConditionsDescription(0, 2));

            // The case-sensitivity note appears once if at least one condition is case sensitive,
            // not once per condition.
            if (AlertConditions.Any(c => c.IsCaseSensitive))
            {
                alertDescription.AppendLine();
                alertDescription.AppendLine("Case sensitive comparison will be used for string values");
            }

            // Recipients are listed only when email is among the notification flags; other
            // notification options add nothing to the description.
            if(ReportOptions.NotificationOptions.HasFlag(InformMe.ByEmail))
            {
                alertDescription.Append(Environment.NewLine);
                alertDescription.AppendLine(Properties.AlertingResources.Alert_Description_Email);
                alertDescription.Append(" ".PadRight(8) + ReportOptions.EmailTo);
            }

            return alertDescription.ToString();
        }

        /// <summary>
        /// This list holds the same fourteen variable types that
        /// MapAlertSpecificLiveValuesToVariables fills. A type added to one list must also be added
        /// to the other, so that every listed variable gets a value.
        /// </summary>
        internal override List<AlertingVariable> CreateAlertSpecificVariables()
        {
            return new List<AlertingVariable>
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
        }

        internal override Dictionary<AlertingVariableType, string> MapAlertSpecificLiveValuesToVariables(object observedData)
        {
            // Any other observed object, including null, yields an empty dictionary rather than an
            // exception, so no alert-specific values are supplied.
            var @event = observedData as BeforeAfterAuditEvent;

            if(@event == null)
                return new Dictionary<AlertingVariableType, string>();

            return new Dictionary<AlertingVariableType, string>
                       {
                           {AlertingVariableType.AuditEventError, GetStringValue(@event.Error)}, 
                           {AlertingVariableType.AuditEventOperationType, GetStringValue(@event.Operation)},
                           {AlertingVariableType.AuditEventStartTime, GetStringValue(@event.StartTime)}, 
                           {AlertingVariableType.AuditEventId, GetStringValue(@event.Id)},
                           {AlertingVariableType.AuditEventApplicationName, GetStringValue(@event.ApplicationName)},
                           {AlertingVariableType.AuditEventClientHostName, GetStringValue(@event.ClientHostName)}, 
                           {AlertingVariableType.AuditEventLoginName, GetStringValue(@event.LoginName)},
                           {AlertingVariableType.AuditEventDatabaseName, GetStringValue(@event.DatabaseName)}, 
                           {AlertingVariableType.AuditEventSchemaName, GetStringValue(@event.SchemaName)},
                           {AlertingVariableType.AuditEventObjectName, GetStringValue(@event.ObjectName)},
                           {AlertingVariableType.AuditEventTransactionId, GetStringValue(@event.TransactionId)},
                           {AlertingVariableType.AuditEventTextData, GetStringValue(@event.TextData)},
                           {AlertingVariableType.BaAuditEventTableName, GetStringValue(@event.TableName)},
                           {AlertingVariableType.BaAuditEventChangedRows, GetChangedRows(@event)}
                       };

        }

        /// <summary>
        /// Renders each row as a numbered header followed by one before/after block per column.
        /// Worked example: with two rows, where the first changed column Qty from 1 to 2, the text
        /// reads "Row change 1/2:\r\n\tColumn: 'Qty'\r\n\t\tBefore: '1'\r\n\t\tAfter:
        /// '2'\r\n\r\nRow change 2/2:" and continues with the second row.
        /// </summary>
        private string GetChangedRows(BeforeAfterAuditEvent beforeAfterAuditEvent)
        {
            // A null event, null Rows or an empty Rows sequence gives an empty string, so
            // %ChangedRows% is left blank rather than showing a header with zero rows.
            if (beforeAfterAuditEvent == null || beforeAfterAuditEvent.Rows == null || !beforeAfterAuditEvent.Rows.Any())
                return string.Empty;

            var changedRows = new StringBuilder();
            // Count() enumerates Rows once before the loop walks it again; the total appears as
            // the denominator in every row header.
            int rowIndex = 1, rowCount = beforeAfterAuditEvent.Rows.Count();

            foreach (var row in beforeAfterAuditEvent.Rows)
            {
                changedRows.Append(string.Format("Row change {0}/{1}:", rowIndex, rowCount));
                foreach (var value in row.Values)
                {
                    changedRows.Append(string.Format("\r\n\tColumn: '{0}'\r\n\t\tBefore: '{1}'\r\n\t\tAfter: '{2}'", value.Column, value.BeforeValue, value.Value));
                    changedRows.Append("\r\n");
                }
                rowIndex++;
                changedRows.Append("\r\n");
            }

            // TrimEnd strips the trailing line breaks left after the last column and row. The
            // block therefore ends at the last After value, or at the last header if that row had
            // no values.
            return changedRows.ToString().TrimEnd();
        }
    }
}

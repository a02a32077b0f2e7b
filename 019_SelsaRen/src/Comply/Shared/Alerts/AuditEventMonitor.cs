/*
 * Watches audit events and describes alerts raised from them. The constructor sets up the default
 * name, type, conditions and throttle, and then report options. After deserialization, older saved
 * alerts have their legacy Conditions moved into AlertConditions. The report body is a template of
 * %...% tokens. CreateAlertSpecificVariables declares the audit-event variables, and
 * MapAlertSpecificLiveValuesToVariables turns an AuditEvent into string values keyed by those same
 * variable types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using SelsaRen.Comply.Shared.Alerts.Resources;
using SelsaRen.Comply.Shared.Packages;

namespace SelsaRen.Comply.Shared.Alerts
{
    [DataContract]
    [KnownType(typeof(OperationType))]
    public class AuditEventMonitor : DataMonitor
    {
        /// <summary>
        /// The parameterless constructor starts with an empty condition list, so AlertConditions is
        /// never null after construction.
        /// </summary>
        public AuditEventMonitor() : this(new List<Condition>()) { }

        public AuditEventMonitor(IEnumerable<Condition> conditions)
        {
            Name = AlertingResources.DataAlert_DefaultName;
            AlertType = AlertType.Data;
            AlertConditions = conditions;
            // Sets a throttle built from a count of 1 and a span of one minute.
            Throttle = new Throttle(1, TimeSpan.FromMinutes(1));
            // Runs last, after Name, AlertType and AlertConditions have been assigned.
            PrepareReportOptions();
        }

        [Obsolete("AuditEventData is deprecated do not store data in alerts")]
        [DataMember]
        public object AuditEventData { get; set; }

        [Obsolete("Conditions is deprecated, use base class collection, keep this for 3 versions after 2016.01")]
        [DataMember]
        public IEnumerable<Condition> Conditions { get; set; }

        [OnDeserialized]
        void OnDeserialized(StreamingContext c)
        {
            // The comparison is ordinal, character by character, which works for same-length digit
            // strings: "201512" is lower than "201601", so the legacy list is copied, while
            // "201601" itself is not. A null AlertingVersion sorts before any string, so it also
            // copies.
            if (string.CompareOrdinal(AlertingVersion, @"201601") < 0)
            {
                AlertConditions = Conditions;
            }
        }

        /// <summary>
        /// The toggle argument is ignored, and the same template is returned either way.
        /// </summary>
        public override string BuildDefaultReportBody(bool toggle = false)
        {
            var sb = new StringBuilder();

            sb.Append("Alert '%AlertName%' was triggered on instance '%FriendlyServerName%'. Alert type: '%AlertType%'");
            // AppendLine(Environment.NewLine) writes two line breaks, which leaves a blank line
            // between sections. After "Preview:" and the condition label, a single break puts the
            // value on the next line.
            sb.AppendLine(Environment.NewLine);

            sb.Append("Login name: '%LoginName%'.");
            sb.AppendLine(Environment.NewLine);

            sb.Append("Preview:");
            sb.Append(Environment.NewLine);

            sb.Append("'%TextData%'");
            sb.AppendLine(Environment.NewLine);

            sb.Append("Time: %StartTime%");
            sb.AppendLine(Environment.NewLine);

            sb.Append("Active database context: '%DatabaseName%'");
            sb.AppendLine(Environment.NewLine);

            sb.Append("Condition for this alert:");
            sb.Append(Environment.NewLine);

            // The template ends without a trailing newline.
            sb.Append("'%AlertCondition%'");

            return sb.ToString();
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            // The severity enum name is lower-cased before it is put into the description line.
            sb.Append(string.Format(AlertingResources.UniversalAlertDescription1_Line1,
                ReportOptions.Severity.ToString().ToLower()));
            sb.AppendLine();

            // Each server's friendly name goes on its own line, indented by eight spaces.
            Servers.Select(p => p.GetFriendlyName()).Foreach(p => sb.AppendLine("".PadRight(8) + p));

            sb.Append(Environment.NewLine);
            sb.AppendLine(@"When the following conditions are met:");

            sb.Append(AlertConditions.BuildConditionsDescription(0, 2));

            // The case-sensitivity note appears once if any condition is case sensitive, not once
            // per condition.
            if (AlertConditions.Any(c => c.IsCaseSensitive))
            {
                sb.AppendLine();
                sb.AppendLine("Case sensitive comparison will be used for string values");
            }

            // HasFlag checks one bit, so the email section also appears when GUI notification is
            // set alongside ByEmail.
            if (ReportOptions.NotificationOptions.HasFlag(InformMe.ByEmail))
            {
                sb.Append(Environment.NewLine);
                sb.AppendLine(AlertingResources.Alert_Description_Email);
                sb.Append("".PadRight(8) + ReportOptions.EmailTo);
            }

            return sb.ToString();
        }

        /// <summary>
        /// This gives 13 variables, one per audit-event field. The keys returned by
        /// MapAlertSpecificLiveValuesToVariables must stay in step with this list.
        /// </summary>
        internal override List<AlertingVariable> CreateAlertSpecificVariables()
        {
            var variables = new List<AlertingVariable>()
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
                new AlertingVariable(AlertingVariableType.AuditEventSuccess)
            };

            return variables;
        }

        internal override Dictionary<AlertingVariableType, string> MapAlertSpecificLiveValuesToVariables(object observedData)
        {
            // The cast with "as" gives null for null input or for any other type. Both cases fall
            // through to the empty dictionary.
            var auditEvent = observedData as AuditEvent;

            if (auditEvent != null)
            {
                // There is one entry for each of the 13 declared variable types. Each field is
                // converted to text through GetStringValue.
                var values = new Dictionary<AlertingVariableType, string>()
                {
                    { AlertingVariableType.AuditEventError, GetStringValue(auditEvent.Error) },
                    { AlertingVariableType.AuditEventId, GetStringValue(auditEvent.Id) },
                    { AlertingVariableType.AuditEventOperationType, GetStringValue(auditEvent.Operation) },
                    { AlertingVariableType.AuditEventStartTime, GetStringValue(auditEvent.StartTime) },
                    { AlertingVariableType.AuditEventApplicationName, GetStringValue(auditEvent.ApplicationName) },
                    { AlertingVariableType.AuditEventClientHostName, GetStringValue(auditEvent.ClientHostName) },
                    { AlertingVariableType.AuditEventLoginName, GetStringValue(auditEvent.LoginName) },
                    { AlertingVariableType.AuditEventDatabaseName, GetStringValue(auditEvent.DatabaseName) },
                    { AlertingVariableType.AuditEventSchemaName, GetStringValue(auditEvent.SchemaName) },
                    { AlertingVariableType.AuditEventObjectName, GetStringValue(auditEvent.ObjectName) },
                    { AlertingVariableType.AuditEventTransactionId, GetStringValue(auditEvent.TransactionId) },
                    { AlertingVariableType.AuditEventTextData, GetStringValue(auditEvent.TextData) },
                    { AlertingVariableType.AuditEventSuccess, GetStringValue(auditEvent.Success) }
                };

                return values;
            }

            return new Dictionary<AlertingVariableType, string>();
        }
    }
}

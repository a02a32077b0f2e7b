/*
 * Watches for audit events that match a set of conditions, and describes in text what it watches
 * and what a triggered alert contains. The constructor installs the conditions and then, as its
 * last step, fills an empty report title and summary from the default builders. When an AuditEvent
 * is observed, its fields are turned into strings for the thirteen audit-event template variables.
 * The base class merges these with its shared values to fill report titles and summaries.
 */
#region Using Directives

#region   Standard Namespace

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

#endregion

#endregion

#region using

using SelsaRen.Audit.Shared.Packages;
using SelsaRen.Audit.Shared.Properties;

#endregion

namespace SelsaRen.Audit.Shared.Alerts
{
    /// <summary>
    /// Use this monitor class to watch the server for an audit event with specific criteria such as user name, application name and other
    /// </summary>
    [DataContract]
    [KnownType(typeof (OperationType))]
    public class AuditEventMonitor : DataMonitor
    {

        #region construct

        public AuditEventMonitor()
            : this(new List<Condition>())
        {
        }

        public AuditEventMonitor(IEnumerable<Condition> conditions)
        {
            Name = AlertingResources.DataAlert_DefaultName;
            AlertType = AlertType.Data;
            AlertConditions = conditions;
            Throttle = new Throttle(1, TimeSpan.FromMinutes(1));
            // Kept last so the defaults come from the fully set-up monitor.
            PrepareReportOptions();
        }
        #endregion
        #region public 
        public override string BuildDefaultReportBody(bool toggle = false)
        {
            StringBuilder b = new StringBuilder();

            // The default body is a template: the %Name% markers are replaced by FillTemplate with
            // live values wherever they match a variable's placeholders.
            b.Append(
                "Alert '%AlertName%' was triggered on instance '%FriendlyServerName%'. Alert type: '%AlertType%'");
            b.AppendLine(Environment.NewLine);
            b.Append("Login name: '%LoginName%'.");
            b.AppendLine(Environment.NewLine);
            b.Append("Preview:");
            b.Append(Environment.NewLine);
            b.Append("'%TextData%'");
            b.AppendLine(Environment.NewLine);
            b.Append("Time: %StartTime%");
            b.AppendLine(Environment.NewLine);
            b.Append("Active database context: '%DatabaseName%'");

            b.AppendLine(Environment.NewLine);
            b.Append("Condition for this alert:");
            b.Append(Environment.NewLine);
            b.Append("'%AlertCondition%'");

            return b.ToString();

        }


        /// <summary>
        /// This text becomes the monitor's Description, and with it the AlertCondition value shown
        /// in report bodies.
        /// </summary>
        public override string ToString()
        {
            StringBuilder b = new StringBuilder();
            b.Append(string.Format(AlertingResources.UniversalAlertDescription1_Line1,
                ReportOptions.Severity.ToString().ToLower()));

            b.AppendLine();

            foreach (string server in Servers.Select(p => p.GetFriendlyName()))
            {
                // Each server name is indented by eight spaces.
                b.AppendLine(" ".PadRight(8) + server);
            }
            b.AppendLine();
            b.AppendLine("When the following conditions are met:");

            b.Append(AlertConditions.BuildConditionsDescription(0, 2));

            //5.2.2. Check case sensitivity and display a message about it.
            if (AlertConditions.Any(c => c.IsCaseSensitive))
            {
                b.AppendLine();
                b.AppendLine("Case sensitive comparison will be used for string values");
            }


            // The e-mail part appears only when NotificationOptions has the ByEmail flag.
            if (ReportOptions.NotificationOptions.HasFlag(InformMe.ByEmail))
            {
                b.Append(Environment.NewLine);
                b.AppendLine(AlertingResources.Alert_Description_Email);
                b.Append(" ".PadRight(8) + ReportOptions.EmailTo);
            }

            return b.ToString();
        }
        #endregion

        #region internal

        internal override List<AlertingVariable> CreateAlertSpecificVariables()
        {
            // These thirteen types must match the keys from MapAlertSpecificLiveValuesToVariables,
            // because FillTemplate looks up a value for every listed variable.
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
                new AlertingVariable(AlertingVariableType.AuditEventSuccess)
            };
        }

        internal override Dictionary<AlertingVariableType, string> MapAlertSpecificLiveValuesToVariables(
            object observedData)
        {
            // Any other observed type gives an empty map, which leaves only the shared values.
            AuditEvent auditEvent = observedData as AuditEvent;
            if (auditEvent == null)
                return new Dictionary<AlertingVariableType, string>();

            // Every field goes through GetStringValue, so a missing value reads as NotAvailable
            // and long text such as TextData is cut to 300 characters plus '...'.
            return new Dictionary<AlertingVariableType, string>
            {
               { AlertingVariableType.AuditEventError,GetStringValue(auditEvent.Error) },
               { AlertingVariableType.AuditEventId,GetStringValue(auditEvent.Id) },
               { AlertingVariableType.AuditEventOperationType,GetStringValue(auditEvent.Operation) },
               { AlertingVariableType.AuditEventStartTime,GetStringValue(auditEvent.StartTime) },
               { AlertingVariableType.AuditEventApplicationName,GetStringValue(auditEvent.ApplicationName) },
               { AlertingVariableType.AuditEventClientHostName,GetStringValue(auditEvent.ClientHostName) },
               { AlertingVariableType.AuditEventLoginName,GetStringValue(auditEvent.LoginName) },
               { AlertingVariableType.AuditEventDatabaseName,GetStringValue(auditEvent.DatabaseName) },
               { AlertingVariableType.AuditEventSchemaName,GetStringValue(auditEvent.SchemaName) },
               { AlertingVariableType.AuditEventObjectName,GetStringValue(auditEvent.ObjectName) },
               { AlertingVariableType.AuditEventTransactionId,GetStringValue(auditEvent.TransactionId)},
               { AlertingVariableType.AuditEventTextData,GetStringValue(auditEvent.TextData)},
               { AlertingVariableType.AuditEventSuccess,GetStringValue(auditEvent.Success) }
                
            };


        }
        #endregion


    }
}

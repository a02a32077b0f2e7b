namespace SelsaRen.Comply.Shared.Alerts
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text;
    using SelsaRen.Comply.Shared.Helpers;

    /// <summary>
    /// A before/after data alert: its conditions on the changed rows, names and report options (019's newer alert engine
    /// holds the monitor that evaluates them; no built alert actor watches before/after changes, so here the alert is kept,
    /// edited and described, not evaluated).
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(OperationType))]
    public class BeforeAfterAuditEventMonitor : AlertsMonitor
    {
        public BeforeAfterAuditEventMonitor()
        {
            Name = "New before-after alert";
            AlertType = AlertType.BeforeAfterData;
            AlertConditions = new List<Condition>();
            PrepareReportOptions();
        }

        [DataMember]
        public IEnumerable<Condition> AlertConditions { get; set; }

        public override string BuildDefaultReportSubject(bool toggled = false)
        {
            return "Important data change was detected on instance '$FriendlyServerName$'.";
        }

        public override string BuildDefaultReportBody(bool toggle = false)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Alert '$AlertName$' was triggered on instance '$FriendlyServerName$'.");
            sb.AppendLine(Environment.NewLine);
            sb.Append("Login name: '$LoginName$'.");
            sb.AppendLine(Environment.NewLine);
            sb.Append("Time: $StartTime$");
            sb.AppendLine(Environment.NewLine);
            sb.Append("Active database context: '$DatabaseName$'");
            sb.AppendLine(Environment.NewLine);
            sb.Append("Table name: '$TableName$'");
            sb.Append(Environment.NewLine);
            sb.Append("$ChangedRows$");
            sb.AppendLine(Environment.NewLine);
            sb.Append("Condition for this alert:");
            sb.Append(Environment.NewLine);
            sb.Append("'$AlertCondition$'");
            return sb.ToString();
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format("Trigger a {0} severity alert for the following servers:", ReportOptions.Severity.ToString().ToLower()));
            sb.AppendLine();
            Servers.Select(p => Alert.GetFriendlyName(p)).Foreach(p => sb.AppendLine(" ".PadRight(8) + p));
            sb.Append(Environment.NewLine);
            sb.AppendLine("When the following conditions are met:");
            AlertConditions.Foreach(c => sb.AppendLine(" ".PadRight(8) + Alert.GetDescription(c)));

            if (AlertConditions.Any(c => c.IsCaseSensitive))
            {
                sb.AppendLine();
                sb.AppendLine("Case sensitive comparison will be used for string values");
            }

            if (ReportOptions.NotificationOptions.HasFlag(InformMe.ByEmail))
            {
                sb.Append(Environment.NewLine);
                sb.AppendLine("Notify me via email to:");
                sb.Append(" ".PadRight(8) + ReportOptions.EmailTo);
            }

            return sb.ToString();
        }

        /// <summary>
        /// No built engine captures a before/after change for the alert, so it adds no fields of its own.
        /// </summary>
        internal override void AddAlertSpecificFieldsToMap(ref Dictionary<string, string> input)
        {
        }
    }
}

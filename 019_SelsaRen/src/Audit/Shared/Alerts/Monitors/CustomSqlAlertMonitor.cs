/*
 * Runs a custom SQL check that raises an alert when the script's numeric result reaches a limit.
 * CheckAlertSpecificCondition reads the first row of a SqlDataReader and stores the result and
 * message on the instance. MapAlertSpecificLiveValuesToVariables later reads those stored values
 * to fill alert variables. An Exception passed as observed data takes the toggled path instead:
 * reports use ToggledReportOptions, and the result variables get fixed text. ToggledReportOptions
 * has its own default subject and body, filled in at construction.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using SelsaRen.Audit.Shared.Properties;
using SelsaRen.Audit.Shared.Helpers;
using SelsaRen.Audit.Shared.Alerts;
namespace SelsaRen.Audit.Shared.Alerts.Monitors
{
    [DataContract]
    public class CustomSqlAlertMonitor : SystemMonitor, IToggleableMonitor
    {
        public CustomSqlAlertMonitor()
        {
            AlertType = AlertType.CustomSql;
            Name = AlertingResources.CustomSqlAlert_DefaultName;
            // The toggled options are set to GUI-only notification, medium severity, no throttling
            // and no aggregation, with empty title and summary so that PrepareToggledReportOptions
            // fills them with defaults.
            ToggledReportOptions = new AlertReportOptions()
            {
                EmailTo = string.Empty,
                NotificationOptions = InformMe.ThroughGui,
                ThrottleReports=false,
                ShouldBeAggregated = false,
                Severity = Severity.Medium,
                UserTitle = string.Empty,
                UserSummary = string.Empty
            };
            PrepareReportOptions();
            // This must run after ToggledReportOptions is assigned, because it dereferences that
            // object.
            PrepareToggledReportOptions();
        }

        /// <summary>
        /// The SQL script text; it is reported through the CustomSqlMonitorQuery variable.
        /// </summary>
        [DataMember]
        public string CustomSql { get; set; }

        [DataMember]
        public bool IsTooggled { get; set; }

        [DataMember]
        public string ScriptErrorMessage { get; set; }

        /// <summary>
        /// Set only when a check meets the limit, so after a result below the limit it still holds
        /// the earlier triggering value.
        /// </summary>
        [DataMember]
        public Int64 ScriptResult { get; set; }

        [DataMember]
        public String ScriptResultMessage { get; set; }

        [DataMember]
        public AlertReportOptions ToggledReportOptions { get; set; }

        /// <summary>
        /// The check fires when the script result is greater than or equal to this value.
        /// </summary>
        [DataMember]
        public Int64 TriggerLimit { get; set; }

        /// <summary>
        /// The toggled flag chooses between the normal body and the error body built from
        /// resources.
        /// </summary>
        public override string BuildDefaultReportBody(bool toggled = false)
        {
            if (!toggled)
            {
                var b = new StringBuilder();

                b.AppendLine(AlertingResources.CustomSqlAlert_DefaultBody_Line1);
                b.Append(Environment.NewLine);
                // The %TriggerLimit%, %ScriptResult% and %ScriptResultMessage% tokens are written
                // literally here; they correspond to the alert-specific variables this class
                // declares.
                b.AppendLine($"Trigger limit was %TriggerLimit% and the script returned %ScriptResult%");
                b.Append(Environment.NewLine);
                b.AppendLine($"Script also returned the following message: '%ScriptResultMessage%'");
                b.AppendLine();

                return b.ToString();
            }
            else
            {
                var b = new StringBuilder();

                b.AppendLine(AlertingResources.CustomSqlAlert_DefaultBody_ErrorLine1);
                b.AppendLine(AlertingResources.CustomSqlAlert_DefaultBody_ErrorLine2);
                b.AppendLine();
                b.AppendLine(AlertingResources.CustomSqlAlert_DefaultBody_ErrorLine3);
                b.AppendLine();

                return b.ToString();
            }
        }

        public override string BuildDefaultReportSubject(bool toggled = false)
        {
            if (!toggled)
            {
                return AlertingResources.CustomSqlAlert_DefaultSubject_Ok;
            }
            else
            {
                return AlertingResources.CustomSqlAlert_DefaultSubject_NotOk;
            }
        }

        /// <summary>
        /// The reader must already be positioned on a row. Column 0 holds the numeric result, and
        /// an optional column 1 holds a message.
        /// </summary>
        public override bool CheckAlertSpecificCondition(object observedData)
        {
            var reader = (observedData as SqlDataReader);
            if (reader == null)
                return false;

            Int64 result;
            try
            {
                result = reader.GetFieldValue<Int64>(0);
            }
            catch (Exception)
            {
                // Any failure reading column 0 as a 64-bit value triggers a retry as a 32-bit int,
                // which is then widened. If that also fails, the exception propagates to the
                // caller.
                result = reader.GetFieldValue<int>(0);
            }
            var errorMsg = string.Empty;
            if (reader.FieldCount >= 2)
            {
                // The `as` cast yields null for a DBNull or non-string value, so the message can
                // end up null.
                errorMsg = reader[1] as String;
            }
            // With TriggerLimit 10, a result of 12 or 10 stores the result and message and returns
            // true, while 9 returns false and leaves both stored properties unchanged.
            if (result >= TriggerLimit)
            {
                ScriptResult = result;
                ScriptResultMessage = errorMsg;
                return true;
            }

            return false;
        }

        /// <summary>
        /// The reader case uses ReportOptions and the exception case uses ToggledReportOptions.
        /// Other inputs yield an empty list.
        /// </summary>
        public override List<AlertReport> PrepareReports(object observedData)
        {
            // At most one report is produced per call, and its options come from the branch that
            // matches the runtime type of observedData.
            var reports = new List<AlertReport>();

            if (observedData is SqlDataReader)
            {
                reports.Add(new AlertReport
                {
                    AlertId = this.Id,
                    AlertName = this.Name,
                    InstanceId = InstanceId,
                    Options = FillOptions(ReportOptions, observedData as SqlDataReader)
                });
            }
            else if (observedData is Exception)
            {
                reports.Add(new AlertReport
                {
                    AlertId = this.Id,
                    AlertName = this.Name,
                    InstanceId = InstanceId,
                    Options = FillOptions(ToggledReportOptions, observedData as Exception)
                });
            }
            return reports;
        }

        /// <summary>
        /// Only empty title or summary fields are replaced, so text entered by the user is kept.
        /// ToggledReportOptions must be non-null.
        /// </summary>
        public void PrepareToggledReportOptions()
        {
            if (string.IsNullOrEmpty(ToggledReportOptions.UserTitle))
                ToggledReportOptions.UserTitle = BuildDefaultReportSubject(true);

            if (string.IsNullOrEmpty(ToggledReportOptions.UserSummary))
                ToggledReportOptions.UserSummary = BuildDefaultReportBody(true);
        }

        public override string ToString()
        {
            var output = new StringBuilder();

            // Each server's friendly name goes on its own line, indented by eight spaces, and the
            // email recipients are added only when the ByEmail flag is set.
            output.Append($"Trigger a {ReportOptions.Severity.ToString().ToLower()} severity alert for the following servers:");
            output.AppendLine();
            foreach (var server in Servers.Select(p => p.GetFriendlyName()))
            {
                output.AppendLine("".PadRight(8) + server);
            }
            output.AppendLine($"When custom SQL script returns result equal to or larger than {TriggerLimit}");
            if (ReportOptions.NotificationOptions.HasFlag(InformMe.ByEmail))
            {
                output.Append(Environment.NewLine);
                output.AppendLine(AlertingResources.Alert_Description_Email);
                output.Append("".PadRight(8) + ReportOptions.EmailTo);
            }
            return output.ToString();
        }

        /// <summary>
        /// These four variables match the keys that MapAlertSpecificLiveValuesToVariables returns
        /// for the reader and exception cases.
        /// </summary>
        internal override List<AlertingVariable> CreateAlertSpecificVariables()
        {
            return new List<AlertingVariable>
            {
                new AlertingVariable(AlertingVariableType.CustomSqlMonitorQuery),
                new AlertingVariable(AlertingVariableType.CustomSqlMonitorScriptResult),
                new AlertingVariable(AlertingVariableType.CustomSqlMonitorTriggerLimit),
                new AlertingVariable(AlertingVariableType.CustomSqlMonitorScriptResultMessage)
            };
        }

        internal override Dictionary<AlertingVariableType, string> MapAlertSpecificLiveValuesToVariables(object observedData)
        {
            if (observedData is SqlDataReader)
            {
                return new Dictionary<AlertingVariableType, string>
                {
                    {AlertingVariableType.CustomSqlMonitorQuery , GetStringValue(CustomSql)},
                    {AlertingVariableType.CustomSqlMonitorScriptResult , GetStringValue(ScriptResult)},
                    {AlertingVariableType.CustomSqlMonitorTriggerLimit , GetStringValue(TriggerLimit)},
                    {AlertingVariableType.CustomSqlMonitorScriptResultMessage , GetStringValue(ScriptResultMessage)}
                };
            }

            if (observedData is Exception)
            {
                return new Dictionary<AlertingVariableType, string>
                {
                    {AlertingVariableType.CustomSqlMonitorQuery , GetStringValue(CustomSql)},
                    {AlertingVariableType.CustomSqlMonitorScriptResult , "Not available because exception occured"},
                    {AlertingVariableType.CustomSqlMonitorTriggerLimit , GetStringValue(TriggerLimit)},
                    {AlertingVariableType.CustomSqlMonitorScriptResultMessage , $"Not available because exception occured"}
                };
            }
            // Observed data that is neither a reader nor an exception maps to no variables.
            return new Dictionary<AlertingVariableType, string>();

        }
    }
}

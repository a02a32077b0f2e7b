/*
 * Alerts on the result of a custom SQL script. It keeps two sets of options: ReportOptions for a
 * result at or above TriggerLimit, and ToggledReportOptions for a script error.
 * CheckAlertSpecificCondition reads the first row's columns and stores the result and message.
 * PrepareReports clears or keeps ScriptErrorMessage, and AddAlertSpecificFieldsToMap then turns
 * these stored values into %...% replacements for the report text.
 */
using SelsaRen.Comply.Shared.Alerts.Resources;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace SelsaRen.Comply.Shared.Alerts.Monitors
{
    [DataContract]
    public class CustomSqlAlertMonitor : SystemMonitor, IToggleableMonitor
    {
        /// <summary>
        /// The base class is given the current time and a span of 30 seconds.
        /// </summary>
        public CustomSqlAlertMonitor() : base(DateTimeOffset.Now, TimeSpan.FromSeconds(30))
        {
            AlertType = AlertType.CustomSql;
            Name = AlertingResources.CustomSqlAlert_DefaultName;
            // ToggledReportOptions must be assigned before PrepareToggledReportOptions runs,
            // because that method dereferences it. The empty title and summary here are what let
            // it fill in the error defaults.
            ToggledReportOptions = new AlertReportOptions()
            { EmailTo = string.Empty, NotificationOptions = InformMe.ThroughGui,
                ThrottleReports = false, ShouldBeAggregated = false,
                Severity = Severity.Medium, UserTitle = string.Empty, UserSummary = string.Empty };

            PrepareReportOptions();
            PrepareToggledReportOptions();
        }

        [DataMember]
        public string CustomSql { get; set; }

        [DataMember]
        public bool IsTooggled { get; set; }

        [DataMember]
        public string ScriptErrorMessage { get; set; }

        [DataMember]
        public long ScriptResult { get; set; }

        [DataMember]
        public string ScriptResultMessage { get; set; }

        [DataMember]
        public AlertReportOptions ToggledReportOptions { get; set; }

        [DataMember]
        public long TriggerLimit { get; set; }

        /// <summary>
        /// The untoggled body is the normal trigger text with %TriggerLimit%, %ScriptResult% and
        /// %ScriptResultMessage% placeholders; the toggled body is the error text, with the
        /// %ScriptErrorMessage%, %ScriptResultMessage% and $AlertName$ placeholders.
        /// </summary>
        public override string BuildDefaultReportBody(bool toggled = false)
        {
            if (!toggled)
            {
                var sb = new StringBuilder();
                // The placeholder tokens, not actual values, are formatted into the first line, so
                // they are filled in later from the field map.
                sb.AppendLine(string.Format(AlertingResources.CustomSqlAlert_DefaultBody_Line1, "%ScriptResult%", "%TriggerLimit%"));
                sb.Append(Environment.NewLine);
                sb.AppendLine(@"Trigger limit was %TriggerLimit% and the script returned %ScriptResult%");
                sb.Append(Environment.NewLine);
                sb.AppendLine(@"Script also returned the following message: '%ScriptResultMessage%'");
                sb.AppendLine();
                return sb.ToString();
            }

            var sb1 = new StringBuilder();
            sb1.AppendLine(string.Format(AlertingResources.CustomSqlAlert_DefaultBody_ErrorLine1, "%ScriptErrorMessage%"));
            sb1.AppendLine(string.Format(AlertingResources.CustomSqlAlert_DefaultBody_ErrorLine2, "%ScriptResultMessage%"));
            sb1.AppendLine();
            sb1.AppendLine(string.Format(AlertingResources.CustomSqlAlert_DefaultBody_ErrorLine3, "$AlertName$"));
            sb1.AppendLine();

            return sb1.ToString();
        }

        public override string BuildDefaultReportSubject(bool toggled = false)
        {
            if (!toggled)
            {
                return AlertingResources.CustomSqlAlert_DefaultSubject_NotOk;
            }
            else
            {
                return AlertingResources.CustomSqlAlert_DefaultSubject_NotOk;
            }
        }

        public bool CheckAlertSpecificCondition(object observedData)
        {
            // Expects a reader already positioned on a row. Anything that is not a SqlDataReader
            // counts as not triggered.
            var customSql = observedData as SqlDataReader;

            if (customSql == null)
            {
                return false;
            }

            long scriptResult;

            try
            {
                // Reading an int column as long fails, and the catch then reads it as int and
                // widens it. If that read also fails, the exception is passed up.
                scriptResult = customSql.GetFieldValue<long>(0);
            }
            catch
            {
                scriptResult = customSql.GetFieldValue<int>(0);
            }

            string scriptResultMessage = string.Empty;

            // The second column is optional. A value in it that is not a string becomes null
            // through the "as" cast.
            if (customSql.FieldCount >= 2)
            {
                scriptResultMessage = customSql[1] as string;
            }
            
            // The result and message are stored only on a trigger. For example, with TriggerLimit
            // 10, a result of 10 returns true and stores both, while 9 returns false and leaves
            // earlier stored values unchanged.
            if(scriptResult >= TriggerLimit)
            {
                ScriptResult = scriptResult;
                ScriptResultMessage = scriptResultMessage;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A reader gives the normal report (ReportOptions) and an exception gives an error report
        /// (ToggledReportOptions); any other input gives an empty list.
        /// </summary>
        public List<AlertReport> PrepareReports(object observedData)
        {
            var reports = new List<AlertReport>();
            var customSqlReader = observedData as SqlDataReader;

            if (customSqlReader != null)
            {
                // Clearing ScriptErrorMessage makes AddAlertSpecificFieldsToMap output the stored
                // result and message instead of the not-available text.
                ScriptErrorMessage = null;
                reports.Add(new CustomSqlReport(this));
            }
            else
            {
                // On the exception path ScriptErrorMessage is not changed here.
                var error = observedData as Exception;
                if (error != null)
                {
                    reports.Add(new CustomSqlReport(this));
                }
            }
            return reports;
        }

        /// <summary>
        /// Only empty fields are filled, so text set by the user is kept, and repeated calls change
        /// nothing.
        /// </summary>
        public void PrepareToggledReportOptions()
        {
            if (string.IsNullOrEmpty(ToggledReportOptions.UserTitle))
            {
                ToggledReportOptions.UserTitle = BuildDefaultReportSubject(true);
            }
            if (string.IsNullOrEmpty(ToggledReportOptions.UserSummary))
            {
                ToggledReportOptions.UserSummary = BuildDefaultReportBody(true);
            }
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append(string.Format("Trigger a {0} severity alert for the following servers:", ReportOptions.Severity.ToString().ToLower()));
            sb.AppendLine();

            Servers.Select(p =>
                p.GetFriendlyName()).Foreach(p => sb.AppendLine("".PadRight(8) + p));

            // The wording "equal to or larger than" matches the >= test in
            // CheckAlertSpecificCondition.
            sb.AppendLine(string.Format("When custom SQL script returns result equal to or larger than {0}", TriggerLimit));
            
            if (ReportOptions.NotificationOptions.HasFlag(InformMe.ByEmail))
            {
                sb.Append(Environment.NewLine);
                sb.AppendLine(Resources.AlertingResources.Alert_Description_Email);
                sb.Append("".PadRight(8) + ReportOptions.EmailTo);
            }

            return sb.ToString();
        }

        /// <summary>
        /// The values are the ones CheckAlertSpecificCondition stored; a report made on a script
        /// error has no result or message.
        /// </summary>
        internal override void AddAlertSpecificFieldsToMap(ref Dictionary<string, string> input)
        {
            // Dictionary.Add throws an ArgumentException if the key already exists, so input must
            // not already contain any of these five keys.
            input.Add("%CustomSql%", GetStringValue(CustomSql));
            input.Add("%TriggerLimit%", GetStringValue(TriggerLimit));
            input.Add("%ScriptResult%", ScriptErrorMessage == null ? GetStringValue(ScriptResult) : "Not available because exception occured");
            input.Add("%ScriptResultMessage%", ScriptErrorMessage == null ? GetStringValue(ScriptResultMessage) : "Not available because exception occured");
            // A null ScriptErrorMessage becomes an empty string, so the error placeholder is
            // always replaced.
            input.Add("%ScriptErrorMessage%", ScriptErrorMessage ?? string.Empty);
        }
    }
}

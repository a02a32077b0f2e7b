/*
 * Alerts when the SQL Server connection is lost and again when it is regained, using a single
 * IsTooggled flag to decide which case applies. The observed data is a bool that says whether a
 * connection exists. CheckAlertSpecificCondition fires on a lost connection while untoggled and on
 * a restored connection while toggled. PrepareReports then builds one report from ReportOptions or
 * ToggledReportOptions under the same flag. The tolerance period and unit are only reported
 * through the %Tolerance% text and the single alert variable.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using SelsaRen.Audit.Shared.Helpers;
using SelsaRen.Audit.Shared.Properties;
using SelsaRen.Audit.Shared.Alerts;
using System.Collections.Generic;

namespace SelsaRen.Audit.Shared.Alerts.Monitors
{
    [DataContract]
    public class SqlConnectivityMonitor : SystemMonitor, IToggleableMonitor
    {
        /// <summary>
        /// The default tolerance is 30 seconds.
        /// </summary>
        public SqlConnectivityMonitor()
            : this(30, TimeUnit.Second)
        {

        }

        /// <summary>
        /// The base timer always starts now and repeats every 30 seconds, whatever the arguments;
        /// period and timeUnit set only the tolerance.
        /// </summary>
        public SqlConnectivityMonitor(int period, TimeUnit timeUnit)
            : base(DateTimeOffset.Now, 30, TimeUnit.Second)
        {
            AlertType = AlertType.SystemConnectivitySql;

            Name = "SQL Server connectivity monitor";
            TolerancePeriod = period;
            ToleranceUnit = timeUnit;

            // Throttling is turned off here, and the toggled options below are built with
            // throttling off as well.
            ReportOptions.ThrottleReports = false;
            ToggledReportOptions = 
                new AlertReportOptions()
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
            // This must follow the ToggledReportOptions assignment, because it reads that object's
            // title and summary.
            PrepareToggledReportOptions();
        }

        [DataMember]
        public bool IsTooggled { get; set; }

        [DataMember]
        public AlertReportOptions ToggledReportOptions { get; set; }

        [DataMember]
        public Int64 TolerancePeriod { get; set; }

        /// <summary>
        /// Computed on each read from TolerancePeriod and ToleranceUnit through TimeHelper, so
        /// changing either one changes the result.
        /// </summary>
        public TimeSpan ToleranceTimeSpan => TimeHelper.TimeSpanFromTimeUnits(TolerancePeriod, ToleranceUnit);

        [DataMember]
        public TimeUnit ToleranceUnit { get; set; }

        
    public override string BuildDefaultReportBody(bool toggled = false)
        {
            if (!toggled)
            {
                var b = new StringBuilder();

                b.AppendLine($"SelsaRen Audit could not connect to SQL Server. ");
                b.Append(Environment.NewLine);
                b.AppendLine($"Maximum defined tolerance for connection interruption is %Tolerance%.");


                return b.ToString();
            }
            else
            {
                var b = new StringBuilder();

                b.AppendLine($"SelsaRen Audit reestablished connection to SQL Server.");
                b.AppendLine($"Maximum defined tolerance for connection interruption is %Tolerance%.");

                return b.ToString();
            }

        }

        public override string BuildDefaultReportSubject(bool toggled = false)
        {
            if (!toggled)
            {
                return $"SelsaRen Audit could not connect to SQL Server";
            }
            else
            {
                return $"SelsaRen Audit reestablished connection to SQL Server";
            }
        }

        /// <summary>
        /// observedData must be a boxed bool; a null or other type makes the unboxing cast throw.
        /// Untoggled, false returns true and true returns false; toggled, true returns true and
        /// false returns false.
        /// </summary>
        public override bool CheckAlertSpecificCondition(object observedData)
        {
            var hasConnection = (bool)observedData;

            if (!IsTooggled)
            {
                if (!hasConnection)
                    return true;
            }
            else
            {
                if (hasConnection)
                    return true;
            } 
            
            return false;
        }

        /// <summary>
        /// Exactly one report is returned, with options chosen by IsTooggled; the connection state
        /// is passed on to FillOptions.
        /// </summary>
        public override List<AlertReport> PrepareReports(object observedData)
        {
            var reports = new List<AlertReport>();

            var gotConnection = (bool)observedData;

            if (!IsTooggled)
            {
                reports.Add(new AlertReport
                {
                    AlertId = this.Id,
                    AlertName = this.Name,
                    InstanceId = InstanceId,
                    Options = FillOptions(ReportOptions, gotConnection)
                });
                return reports;
            }
            else
            {
                reports.Add(new AlertReport
                {
                    AlertId = this.Id,
                    AlertName = this.Name,
                    InstanceId = InstanceId,
                    Options = FillOptions(ToggledReportOptions, gotConnection)
                });
                return reports;
            }

        }

        /// <summary>
        /// Only empty fields get the default restored-connection subject and body, so user-edited
        /// text is kept.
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

            output.AppendLine($"Trigger a {ReportOptions.Severity.ToString().ToLower()} severity alert when the following condition is met:");
            // The unit is shown using the enum's description text, for example "30" followed by
            // the description of TimeUnit.Second.
            output.AppendLine($"There is a problem connecting to SQL Server instance for longer than {TolerancePeriod} {EnumHelper.GetDescriptionFromEnum(ToleranceUnit)}.");
            if (ReportOptions.NotificationOptions.HasFlag(InformMe.ByEmail))
            {
                output.AppendLine(Environment.NewLine);
                output.AppendLine(AlertingResources.Alert_Description_Email);
                output.Append("".PadRight(8) + ReportOptions.EmailTo);
            }
            return output.ToString();
        }

        /// <summary>
        /// A single variable, which carries the tolerance as a number followed by the unit's
        /// description.
        /// </summary>
        internal override List<AlertingVariable> CreateAlertSpecificVariables()
        {
            return new List<AlertingVariable>
            {
                new AlertingVariable(AlertingVariableType.SqlConnectivityMonitorTolerancePeriod)
            };
        }

        /// <summary>
        /// observedData is ignored; the value depends only on TolerancePeriod and ToleranceUnit.
        /// </summary>
        internal override Dictionary<AlertingVariableType, string> MapAlertSpecificLiveValuesToVariables(object observedData)
        { return new Dictionary<AlertingVariableType, string>
            {
                {AlertingVariableType.SqlConnectivityMonitorTolerancePeriod , $"{GetStringValue(TolerancePeriod)} {GetStringValue(EnumHelper.GetDescriptionFromEnum(ToleranceUnit))}"}
            };
             
        }
    }
}

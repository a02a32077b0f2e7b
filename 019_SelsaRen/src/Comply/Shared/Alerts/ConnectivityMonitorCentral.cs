using SelsaRen.Comply.Shared.Alerts.Resources;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.SystemStatus;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace SelsaRen.Comply.Shared.Alerts
{
    /// <summary>
    /// This class describes a system connectivity monitor that checks whether the Comply central can connect to all associated SQL Servers.
    /// It differs from the <see cref="SqlConnectivityMonitor"/> by the fact that it aggregates the connectivity status for all configured
    /// SQL Server instances and reports only once (instead of reporting for each configured instance). Also, the alert based on this monitor
    /// will be raised only if connectivity is lost for all instances connected to a Comply central for a defined period of time.
    /// </summary>
    [DataContract]
    public class ConnectivityMonitorCentral : SystemMonitor, IToggleableMonitor
    {
        /// <summary>
        /// Constructs a new <see cref="ConnectivityMonitorCentral"/>.
        /// </summary>
        public ConnectivityMonitorCentral() : this(90, TimeUnit.Second)
        {
        }

        /// <summary>
        /// Constructs a new <see cref="ConnectivityMonitorCentral"/> with the specified alert tolerances.
        /// </summary>
        /// <param name="tolerancePeriod">Connectivity time tolerance for all instances</param>
        /// <param name="toleranceTimeUnit">Time unit for <paramref name="tolerancePeriod"/></param>
        public ConnectivityMonitorCentral(int tolerancePeriod, TimeUnit toleranceTimeUnit) : 
            base(DateTimeOffset.Now, 30, TimeUnit.Second)
        {
            // The base constructor always gets 30 seconds; the tolerance from the parameters is
            // kept separately in TolerancePeriod and ToleranceUnit.
            AlertType = AlertType.SystemConnectivityCentral;

            Name = AlertingResources.NetworkConnectivityAlert_DefaultName;
            TolerancePeriod = tolerancePeriod;
            ToleranceUnit = toleranceTimeUnit;
            
            // All four sets must exist before CheckAlertSpecificCondition runs, because it calls
            // RemoveWhere on them and reads them without null checks.
            ProblematicInstances = new HashSet<InstanceId>();
            ConnectableInstances = new HashSet<InstanceId>();

            ReconnectedInstances = new HashSet<InstanceId>();
            LostConnectionInstances = new HashSet<InstanceId>();

            // Not throttled, so each change in the lost or reconnected sets can be reported.
            ReportOptions.ThrottleReports = false;

            ToggledReportOptions = new AlertReportOptions
            {
                EmailTo = string.Empty,
                NotificationOptions = InformMe.ThroughGui,
                ThrottleReports = false,
                ShouldBeAggregated = false,
                Severity = Severity.Medium,
                UserTitle = string.Empty,
                UserSummary = string.Empty
            };

            // Both preparation calls depend on ToggledReportOptions being assigned above.
            PrepareReportOptions();
            PrepareToggledReportOptions();
        }

        /// <summary>
        /// A collection of <see cref="InstanceId"/>s that Comply server is able to connect to
        /// </summary>
        [DataMember]
        public HashSet<InstanceId> ConnectableInstances { get; set; }

        /// <summary>
        /// True if this is the 'toggled' monitor which should keep track of whether a 'normal' monitor has been triggered.
        /// 'Toggled' monitors are used to report that a problem has been corrected
        /// </summary>
        [DataMember]
        public bool IsTooggled { get; set; }

        /// <summary>
        /// A collection of <see cref="InstanceId"/>s that have lost connection with the Comply server
        /// </summary>
        [DataMember]
        public HashSet<InstanceId> LostConnectionInstances { get; set; }

        /// <summary>
        /// Obsolete: Does not contain any information about central maximum blackout towards all SQL Server instances.
        /// Blackouts for all servers are monitored in 'LostInstanceConnection' and 'ReconnectedInstance' properties
        /// </summary>
        [DataMember]
        [Obsolete]
        // ReSharper disable once InconsistentNaming
        public TimeSpan MaximumNetworkBlackout { get; set; }

        /// <summary>
        /// A collection of <see cref="InstanceId"/>s that Comply server is not able to connect (aggregated for all configured instances)
        /// </summary>
        [DataMember]
        public HashSet<InstanceId> ProblematicInstances { get; set; }

        /// <summary>
        /// A collection of instances that Comply has successfully reconnected to.
        /// </summary>
        [DataMember]
        public HashSet<InstanceId> ReconnectedInstances { get; set; }

        /// <summary>
        /// Reporting options associated with raised 'toggled' alerts. 'Toggled' alerts are those that report that a previously raised
        /// alert has been fixed. Options can be applied in the same manner as <see cref="ReportOptions" />.
        /// </summary>
        [DataMember]
        public AlertReportOptions ToggledReportOptions { get; set; }

        /// <summary>
        /// A time interval that is being tolerated to have lost a connection with the associated SQL Server before an alert is raised
        /// </summary>
        [DataMember]
        public long TolerancePeriod { get; set; }

        /// <summary>
        /// A <see cref="TimeSpan" /> describing the tolerated period of connection loss with the associated SQL Server before an alert is raised
        /// </summary>
        public TimeSpan ToleranceTimeSpan
        {
            get
            {
                return TimeHelper.TimeSpanFromTimeUnits(TolerancePeriod, ToleranceUnit);
            }
        }

        /// <summary>
        /// The time unit for the associated <c>TolerancePeriod</c>
        /// </summary>
        [DataMember]
        public TimeUnit ToleranceUnit { get; set; }

        /// <summary>
        /// Builds a default body for a notification for a raised alert associated with this monitor
        /// </summary>
        /// <param name="toggled">True if the default body should be created for a 'toggled' monitor</param>
        /// <returns>A descriptive default notification body</returns>
        public override string BuildDefaultReportBody(bool toggled = false)
        {
            if (!toggled)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(AlertingResources.NetworkConnectivityAlert_DefaultBodyLine1_NotOk);
                sb.Append(Environment.NewLine);
                sb.AppendLine($"Problematic instance(s): ");
                // %LostConnectionInstances% is filled from LostConnectionInstances, joined with ';
                // ', when the variables are mapped.
                sb.AppendLine($"%LostConnectionInstances%");
                sb.Append(Environment.NewLine);
                sb.AppendLine(AlertingResources.NetworkConnectivityAlert_DefaultBodyLine2);
                return sb.ToString();
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(AlertingResources.NetworkConnectivityAlert_DefaultBodyLine1_Ok);
                sb.AppendLine($"Reconnected instance(s) : ");
                // %ReconnectedInstances% is filled from ReconnectedInstances, joined with '; '.
                sb.AppendLine($"%ReconnectedInstances%");
                sb.AppendLine(AlertingResources.NetworkConnectivityAlert_DefaultBodyLine2);
                return sb.ToString();
            }
        }

        /// <summary>
        /// Builds a default subject for a notification for a raised alert associated with this monitor
        /// </summary>
        /// <param name="toggled">True if the default subject should be created for a 'toggled' monitor</param>
        /// <returns>A descriptive default notification subject</returns>
        public override string BuildDefaultReportSubject(bool toggled = false)
        {
            if (!toggled)
                return AlertingResources.NetworkConnectivityAlert_DefaultSubject_NotOk;
            else
                return AlertingResources.NetworkConnectivityAlert_DefaultSubject_Ok;
        }

        /// <summary>
        /// Checks a monitor-specific condition for the passed object that may have raised an alert. This method is monitor implementation-specific.
        /// </summary>
        /// <param name="observedData">An object that might have raised an alert</param>
        /// <returns>True if an alert should be raised for the associated monitor</returns>
        public override bool CheckAlertSpecificCondition(object observedData)
        {
            // Any other input type, including null, is treated as 'no alert' instead of throwing.
            var instanceStatuses = observedData as List<InstanceStatus>;
            if (instanceStatuses == null)
            {
                return false;
            }

            List<InstanceId> allInstances = instanceStatuses.Select(s => s.InstanceId).ToList();

            // Instances no longer reported are dropped from the remembered sets, so a removed
            // instance never shows up as reconnected.
            ProblematicInstances.RemoveWhere(i => !allInstances.Contains(i));
            ConnectableInstances.RemoveWhere(i => !allInstances.Contains(i));

            AlertsLogger.Debug("Updated list of known problematic instances. Current count {0}.", ProblematicInstances.Count());
            AlertsLogger.Debug("Updated list of known connectable instances. Current count {0}.", ConnectableInstances.Count());

            // This check only feeds the log line below; instances still under the tolerance count
            // as connectable further down.
            var instancesWithProblemsLasingUnderTolerance = instanceStatuses.Any(
                s => s.HasProblem(ProblemId.AuditingInstanceNotConnectable) &&
                     s.GetProblem(ProblemId.AuditingInstanceNotConnectable).ProblemDuration < ToleranceTimeSpan);

            if (instancesWithProblemsLasingUnderTolerance)
            {
                AlertsLogger.Debug("One or more instances have problem with connection but is not over the threshold.");
            }

            // An instance counts as problematic only once its not-connectable problem has lasted
            // at least the tolerance; equal to the tolerance is enough.
            var connectionProblemInstances = instanceStatuses.Where(
                s =>
                    s.HasProblem(ProblemId.AuditingInstanceNotConnectable) &&
                    s.GetProblem(ProblemId.AuditingInstanceNotConnectable).ProblemDuration >= ToleranceTimeSpan).ToList();

            var problematicInstances = connectionProblemInstances.Select(s => s.InstanceId).ToHashSet();
            
            AlertsLogger.Debug("problematicInstances {0} instances.", problematicInstances.Count());

            // Everything not over the tolerance, including instances with a shorter connection
            // problem, is treated as connectable.
            var connectableInstances = instanceStatuses.Except(connectionProblemInstances).Select(s => s.InstanceId).ToHashSet();
            
            AlertsLogger.Debug("connectableInstances {0} instances.", connectableInstances.Count());

            // These are newly lost instances only: over the tolerance now but not remembered as
            // problematic from the previous check.
            LostConnectionInstances = problematicInstances.Where(i => !ProblematicInstances.Contains(i)).ToHashSet();
            AlertsLogger.Debug("LostConnectionInstances {0} instances.", LostConnectionInstances.Count());
            // This must read the previous ProblematicInstances, so it has to come before the
            // assignment below. An instance is reconnected only if it was problematic last time
            // and is connectable now.
            ReconnectedInstances = connectableInstances.Where(i => ProblematicInstances.Contains(i)).ToHashSet();
            AlertsLogger.Debug("ReconnectedInstances {0} instances.", ReconnectedInstances.Count());
            // The new sets replace the remembered state for the next check. Example: previous {A},
            // now A is fine and B is over the tolerance, which gives Lost {B} and Reconnected {A}.
            ProblematicInstances = problematicInstances;
            ConnectableInstances = connectableInstances;

            CompensateForClusteredServers();

            // The monitor fires on a change in either direction, and a single call can carry both
            // a loss and a recovery.
            return LostConnectionInstances.Any() || ReconnectedInstances.Any();
        }

        /// <summary>
        /// Prepares one or several <see cref="AlertReport" />s based on the passed object that may have raised an alert. This method is monitor implementation-specific.
        /// </summary>
        /// <param name="observedData">An object that might have raised an alert</param>
        /// <returns>A list of reports for each raised alert</returns>
        public override List<AlertReport> PrepareReports(object observedData)
        {
            var instanceStatuses = observedData as List<InstanceStatus>;
            if (instanceStatuses == null)
            {
                // Returns null instead of an empty list when the input is not a status list.
                return null;
            }

            var alertReports = new List<AlertReport>();

            // Relies on the sets computed by the last CheckAlertSpecificCondition call, so that
            // call must come first with the same data.
            if (LostConnectionInstances.Count > 0)
            {
                AlertsLogger.Debug("Some instances lost connection. Tolerance: {0} {1}. Reporting...", TolerancePeriod, ToleranceUnit);
                alertReports.Add(new AlertReport { AlertId = Id, AlertName = Name, InstanceId = InstanceId, Options = FillOptions(ReportOptions, instanceStatuses) });
            }

            // A recovery uses the toggled options, so one call can yield both a 'lost' report and
            // a 'reconnected' report.
            if (ReconnectedInstances.Count > 0)
            {
                AlertsLogger.Debug("Some instances Reconnected. Tolerance: {0} {1}. Reporting...", TolerancePeriod, ToleranceUnit);
                alertReports.Add(new AlertReport { AlertId = Id, AlertName = Name, InstanceId = InstanceId, Options = FillOptions(ToggledReportOptions, instanceStatuses) });
            }

            return alertReports;
        }

        /// <summary> 
        /// Prepares a toggled monitor for notification reporting options. This method should be used after restoring the monitor from persistence.
        /// </summary>
        public void PrepareToggledReportOptions()
        {
            // Only empty values get the default texts, so a user's own texts are kept.
            if (string.IsNullOrEmpty(ToggledReportOptions.UserTitle))
                ToggledReportOptions.UserTitle = BuildDefaultReportSubject(true);

            if (string.IsNullOrEmpty(ToggledReportOptions.UserSummary))
                ToggledReportOptions.UserSummary = BuildDefaultReportBody(true);
        }

        /// <summary>
        /// Gets a descriptive string for the monitor (used in GUI)
        /// </summary>
        /// <returns>A descriptive string</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // The severity name is lowered so it fits inside the sentence.
            sb.AppendLine(string.Format(AlertingResources.UniversalAlertDescription2_Line1, this.ReportOptions.Severity.ToString().ToLower()));
            sb.AppendLine(string.Format(AlertingResources.NetworkConnectivityAlert_Description_Line2, this.TolerancePeriod, this.ToleranceUnit.GetDescriptionFromEnum()));
           
            if (ReportOptions.NotificationOptions.HasFlag(InformMe.ByEmail))
            {
                sb.AppendLine(Environment.NewLine);
                sb.AppendLine(AlertingResources.Alert_Description_Email);
                sb.Append(" ".PadRight(8) + ReportOptions.EmailTo);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Creates alert-specific supported variables and pushes to relay (originally implemented in <see cref="AlertPackage"/> class)
        /// </summary>
        /// <returns>A list of all supported variables</returns>
        internal override List<AlertingVariable> CreateAlertSpecificVariables()
        {
            List<AlertingVariable> supportedVariables = new List<AlertingVariable>
            {
                new AlertingVariable(AlertingVariableType.ConnectivityMonitorLostConnectionInstances),
                new AlertingVariable(AlertingVariableType.ConnectivityMonitorReconnectedInstances),
                new AlertingVariable(AlertingVariableType.ConnectivityMonitorTolerancePeriod)
            };

            return supportedVariables;
        }

        /// <summary>
        /// Maps alert-specific variable to defined variables (originally implemented in <see cref="AlertPackage"/> class)
        /// </summary>
        /// <param name="observedData"></param>
        internal override Dictionary<AlertingVariableType, string> MapAlertSpecificLiveValuesToVariables(object observedData)
        {
            Dictionary<AlertingVariableType, string> variables = new Dictionary<AlertingVariableType, string>
            {
                { AlertingVariableType.ConnectivityMonitorLostConnectionInstances, 
                    string.Join<InstanceId>("; ", LostConnectionInstances.ToArray()) 
                },
                {
                    AlertingVariableType.ConnectivityMonitorReconnectedInstances,
                    string.Join<InstanceId>("; ", ReconnectedInstances.ToArray())
                },
                {
                    AlertingVariableType.ConnectivityMonitorTolerancePeriod,
                    $"{GetStringValue(this.TolerancePeriod)} {GetStringValue(this.ToleranceUnit.GetDescriptionFromEnum())}"
                },
            };

            return variables;
        }

        /// <summary>
        /// Hook for adjusting the lost and reconnected instance lists for clustered servers. Currently it makes no changes.
        /// </summary>
        private void CompensateForClusteredServers()
        {
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using SelsaRen.Audit.Shared.Helpers;
using SelsaRen.Audit.Shared.SystemStatus;
using SelsaRen.Audit.Shared.Types.Entities;
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit.Shared.Alerts
{
    /// <summary>
    /// Tracks audited instances whose "not connectable" problem has lasted at least the tolerance,
    /// and reports both newly lost and regained connections, so it fires once per state change
    /// rather than on every poll.
    /// </summary>
    [DataContract]
    public class ConnectivityMonitorCentral : SystemMonitor, IToggleableMonitor
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="tolerancePeriod">Tolerance time duration</param>
        /// <param name="toleranceTimeUnit">Tolerance time unit</param>
        public ConnectivityMonitorCentral(int tolerancePeriod, TimeUnit toleranceTimeUnit)
            : base(DateTimeOffset.Now, 30, TimeUnit.Second)
        {
            AlertType = AlertType.SystemConnectivityCentral;
            Name = Properties.AlertingResources.NetworkConnectivityAlert_DefaultName;
            TolerancePeriod = tolerancePeriod;
            ToleranceUnit = toleranceTimeUnit;
            ProblematicInstances = new HashSet<InstanceId>();
            ConnectableInstances = new HashSet<InstanceId>();
            ReconnectedInstances = new HashSet<InstanceId>();
            LostConnectionInstances = new HashSet<InstanceId>();
            // Throttling is off for both report kinds so every lost or reconnected transition
            // produces its own report.
            ReportOptions.ThrottleReports = false;
            ToggledReportOptions = new AlertReportOptions()
            {
                EmailTo = String.Empty,
                NotificationOptions = InformMe.ThroughGui,
                ThrottleReports = false,
                ShouldBeAggregated = false,
                Severity = Severity.Medium,
                UserTitle = String.Empty,
                UserSummary = String.Empty
            };
            // Both option sets are filled only where the title or summary is still empty, so
            // user-supplied text is kept.
            PrepareReportOptions();
            PrepareToggledReportOptions();
        }

        /// <summary>
        /// Constructor for serialization/deserialization purposes only.
        /// </summary>
        public ConnectivityMonitorCentral()
            : this(90, TimeUnit.Second) { }

        /// <summary>
        /// Set of instances that can be connected at the moment.
        /// </summary>
        [DataMember]
        public HashSet<InstanceId> ConnectableInstances { get; set; }
        /// <summary>
        /// Custom logic for toggled alert state.
        /// </summary>
        [DataMember]
        public bool IsTooggled { get; set; }
        /// <summary>
        /// Instances which lost their connection (that were not in problematic state before this alert, but are in the ones aforementioned between this and previous alert)
        /// </summary>
        [DataMember]
        public HashSet<InstanceId> LostConnectionInstances { get; set; }
        /// <summary>
        /// Time span of data that should be considered valid despite the fact that some of the instances can't be connected to(network blackout duration).
        /// </summary>
        [DataMember]
        [Obsolete]
        public TimeSpan MaximumNetworkBlackout { get; set; }
        /// <summary>
        /// Set of instances that can't be connected at the moment.
        /// </summary>
        [DataMember]
        public HashSet<InstanceId> ProblematicInstances { get; set; }
        /// <summary>
        /// Instances which regained connection (that were in problematic state before this alert, but not in the ones aforementioned between this and previous alert)
        /// </summary>
        [DataMember]
        public HashSet<InstanceId> ReconnectedInstances { get; set; }
        /// <summary>
        /// Local parameters to customize report specific settings
        /// </summary>
        [DataMember]
        public AlertReportOptions ToggledReportOptions { get; set; }
        /// <summary>
        /// Tolerance Time
        /// </summary>
        [DataMember]
        public long TolerancePeriod { get; set; }
        /// <summary>
        /// Tolerance Time Unit
        /// </summary>
        [DataMember]
        public TimeUnit ToleranceUnit { get; set; }
        /// <summary>
        /// Converts the stored period and unit into a span, e.g. 90 with TimeUnit.Second gives 90
        /// seconds; compared against each problem's duration.
        /// </summary>
        public TimeSpan ToleranceTimeSpan
        {
            get { return TimeHelper.TimeSpanFromTimeUnits(TolerancePeriod, ToleranceUnit); }
        }
        /// <summary>
        /// Implementation of IToggeableMonitor interface.
        /// </summary>
        /// <param name="toggled"></param>
        /// <returns></returns>
        public override string BuildDefaultReportBody(bool toggled = false)
        {
            if (!toggled)
            {
                StringBuilder builder = new StringBuilder();
                builder.AppendLine(Properties.AlertingResources.NetworkConnectivityAlert_DefaultBodyLine1_NotOk);
                // A bare Environment.NewLine is appended after the AppendLine, so this leaves an
                // empty line between sections.
                builder.Append(Environment.NewLine); //this line is a kind of work-around for rich text format issues in emails
                builder.AppendLine("Problematic instance(s): ");
                // Placeholder text kept verbatim in the default body; it names the lost-connection
                // list even though the heading says problematic instances.
                builder.AppendLine("%LostConnectionInstances%");
                builder.Append(Environment.NewLine); //this line is a kind of work-around for rich text format issues in emails
                builder.AppendLine(Properties.AlertingResources.NetworkConnectivityAlert_DefaultBodyLine2);
                return builder.ToString();
            }
            StringBuilder builderOk = new StringBuilder();
            builderOk.AppendLine(Properties.AlertingResources.NetworkConnectivityAlert_DefaultBodyLine1_Ok);
            builderOk.AppendLine("Reconnected instance(s) : ");
            builderOk.AppendLine("%ReconnectedInstances%");
            builderOk.AppendLine(Properties.AlertingResources.NetworkConnectivityAlert_DefaultBodyLine2);
            return builderOk.ToString();
        }

        public override string BuildDefaultReportSubject(bool toggled = false)
        {
            if (!toggled)
            {
                return Properties.AlertingResources.NetworkConnectivityAlert_DefaultSubject_NotOk;
            }
            return Properties.AlertingResources.NetworkConnectivityAlert_DefaultSubject_Ok;
        }

        /// <summary>
        /// Evaluates if there is any issue with connectivity of audited instances.
        /// </summary>
        /// <param name="observedData">A single report point which consists of health data about one or more instances.</param>
        /// <returns></returns>
        /// <remarks>Set of problematic instances is maintained internally. On every observed data we check if there
        /// is something in this report which isn't known currently. If there are such instances, we consider them as newly discovered problematic instances and 
        /// put them in a separate set aside a set with invalid instances. Instances which are known but aren't in this report are removed as stale.</remarks>
        public override bool CheckAlertSpecificCondition(object observedData)
        {
            // Anything other than a List of InstanceStatus, including null, leaves all sets
            // untouched and reports no change.
            var reportedStatuses = observedData as List<InstanceStatus>;
            if (reportedStatuses == null)
            {
                return false;
            }

            // Instances absent from this report are dropped from the known sets, so one that
            // disappears and later returns with a problem counts as lost again.
            var allInstances = reportedStatuses.Select(s => s.InstanceId).ToList();
            ProblematicInstances.RemoveWhere(i => !allInstances.Contains(i));
            ConnectableInstances.RemoveWhere(i => !allInstances.Contains(i));

            Logger.Debug("Updated list of known problematic instances. Current count {0}.", ProblematicInstances.Count());
            Logger.Debug("Updated list of known connectable instances. Current count {0}.", ConnectableInstances.Count());

            // Only logs; instances still within the tolerance are treated as connectable below.
            if (reportedStatuses.Any(s => s.HasProblem(ProblemId.AuditingInstanceNotConnectable) && s.GetProblem(ProblemId.AuditingInstanceNotConnectable).ProblemDuration < ToleranceTimeSpan))
            {
                Logger.Debug("One or more instances have problem with connection but is not over the threshold.");
            }
            // An instance counts as problematic only once its problem duration reaches the
            // tolerance; with a 90 second tolerance, 89 seconds is still connectable and 90 is
            // not.
            var currentConnectivityProblematicStatuses = reportedStatuses
                .Where(s => s.HasProblem(ProblemId.AuditingInstanceNotConnectable)
                     && s.GetProblem(ProblemId.AuditingInstanceNotConnectable).ProblemDuration >= ToleranceTimeSpan).ToList();
            HashSet<InstanceId> currentProblematicInstances = new HashSet<InstanceId>(currentConnectivityProblematicStatuses.Select(s => s.InstanceId));
            HashSet<InstanceId> currentlyConnectableInstances =
                new HashSet<InstanceId>(reportedStatuses.Except(currentConnectivityProblematicStatuses)
                    .Select(s => s.InstanceId));

            // These deltas must be computed against the previous ProblematicInstances, so they
            // have to run before the set is replaced on the next line.
            LostConnectionInstances = new HashSet<InstanceId>(currentProblematicInstances.Where(i => !ProblematicInstances.Contains(i)));
            ReconnectedInstances = new HashSet<InstanceId>(currentlyConnectableInstances.Where(i => ProblematicInstances.Contains(i)));
            ProblematicInstances = currentProblematicInstances;
            ConnectableInstances = currentlyConnectableInstances;

            CompensateForClusteredServers();

            // True only on a transition; an instance that stays problematic across polls does not
            // fire again.
            return LostConnectionInstances.Any() || ReconnectedInstances.Any();
        }
        public override List<AlertReport> PrepareReports(object observedData)
        {
            // Returns null rather than an empty list when the data is not a status list.
            var reportedStatuses = observedData as List<InstanceStatus>;
            if (reportedStatuses == null)
            {
                return null;
            }

            List<AlertReport> reportList = new List<AlertReport>();

            // Lost and reconnected instances can occur in the same poll, giving two reports, one
            // with each option set.
            if (LostConnectionInstances.Count > 0)
            {
                Logger.Debug("Some instances lost connection. Tolerance: {0} {1}. Reporting...", TolerancePeriod, ToleranceUnit);
                reportList.Add(new AlertReport()
                {
                    AlertId = Id,
                    AlertName = Name,
                    InstanceId = InstanceId,
                    Options = FillOptions(ReportOptions, reportedStatuses)
                });
            }
            if (ReconnectedInstances.Count > 0)
            {
                Logger.Debug("Some instances Reconnected. Tolerance: {0} {1}. Reporting...", TolerancePeriod, ToleranceUnit);
                reportList.Add(new AlertReport()
                {
                    AlertId = Id,
                    AlertName = Name,
                    InstanceId = InstanceId,
                    Options = FillOptions(ToggledReportOptions, reportedStatuses)
                });
            }

            return reportList;
        }

        /// <summary>
        /// Populate ToggledAlertOptions parameters in case they weren't set by user.
        /// </summary>
        public void PrepareToggledReportOptions()
        {
            if (String.IsNullOrEmpty(ToggledReportOptions.UserTitle))
            {
                // The toggled, or reconnected, texts are used as defaults here, unlike the base
                // options.
                ToggledReportOptions.UserTitle = BuildDefaultReportSubject(true);
            }
            if (String.IsNullOrEmpty(ToggledReportOptions.UserSummary))
            {
                ToggledReportOptions.UserSummary = BuildDefaultReportBody(true);
            }
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine(string.Format(Properties.AlertingResources.UniversalAlertDescription2_Line1, ReportOptions.Severity.ToString().ToLower()));
            builder.AppendLine(string.Format(Properties.AlertingResources.NetworkConnectivityAlert_Description_Line2, TolerancePeriod, EnumHelper.GetDescriptionFromEnum(ToleranceUnit)));
            
            if (ReportOptions.NotificationOptions.HasFlag(InformMe.ByEmail))
            {
                builder.AppendLine(Environment.NewLine);
                builder.AppendLine(Properties.AlertingResources.Alert_Description_Email);
                builder.Append(" ".PadRight(8) + ReportOptions.EmailTo);
            }
            return builder.ToString();
        }

        internal override List<AlertingVariable> CreateAlertSpecificVariables()
        {
            return new List<AlertingVariable>()
            {
                new AlertingVariable(AlertingVariableType.ConnectivityMonitorLostConnectionInstances),
                new AlertingVariable(AlertingVariableType.ConnectivityMonitorReconnectedInstances),
                new AlertingVariable(AlertingVariableType.ConnectivityMonitorTolerancePeriod)
            };
        }

        internal override Dictionary<AlertingVariableType, string> MapAlertSpecificLiveValuesToVariables(object observedData)
        {
            return new Dictionary<AlertingVariableType, string>()
            {
                {AlertingVariableType.ConnectivityMonitorLostConnectionInstances, String.Join("; ", LostConnectionInstances.ToArray<object>())},
                {AlertingVariableType.ConnectivityMonitorReconnectedInstances, String.Join("; ", ReconnectedInstances.ToArray<object>())},
                {AlertingVariableType.ConnectivityMonitorTolerancePeriod, String.Format("{0} {1}", GetStringValue(TolerancePeriod), GetStringValue(EnumHelper.GetDescriptionFromEnum(ToleranceUnit)))},                
            };
        }

        private void CompensateForClusteredServers()
        {
        }
    }
}

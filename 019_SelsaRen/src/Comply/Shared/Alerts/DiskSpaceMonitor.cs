using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using SelsaRen.Comply.Shared.Alerts.Resources;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.SystemStatus.StatusTypes;

namespace SelsaRen.Comply.Shared.Alerts
{
    /// <summary>
    /// Scheduled disk space monitor
    /// </summary>
    [DataContract]
    public class DiskSpaceMonitor : SystemMonitor, IToggleableMonitor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiskSpaceMonitor"/> class.
        /// </summary>
        public DiskSpaceMonitor() : this(0, DiskSpaceUnit.Kilobyte) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DiskSpaceMonitor"/> class.
        /// </summary>
        /// <param name="minimumSpace">The minimum space.</param>
        /// <param name="unit">The unit.</param>
        public DiskSpaceMonitor(long minimumSpace, DiskSpaceUnit unit)
            : base(DateTimeOffset.Now, 60, TimeUnit.Second)
        {
            // The threshold and AvailableSpace are both in Unit, so changing Unit without
            // rescaling MinimumSpace changes the threshold. For example, 500 with Megabyte becomes
            // 500 kilobytes if Unit is switched to Kilobyte.
            MinimumSpace = minimumSpace;
            Unit = unit;

            //Default alert specific settings
            Name = "Low disk space monitor";
            ReportOptions.ThrottleReports = false;
            ReportOptions.Severity = Severity.High;
            
            // The toggled options describe the recovery report. It goes only to the GUI, is not
            // throttled or aggregated, and has low severity, unlike the high-severity low-space
            // report.
            ToggledReportOptions = new AlertReportOptions()
            {
                EmailTo = string.Empty,
                NotificationOptions = InformMe.ThroughGui,
                ThrottleReports = false,
                ShouldBeAggregated = false,
                Severity = Severity.Low,
                UserTitle = string.Empty,
                UserSummary = string.Empty,
            };
            ShouldStopAuditingOnLowSpace = true;

            // This runs after both option sets are assigned, because each Prepare call fills an
            // empty title or summary from the default subject and body builders.
            PrepareReportOptions();
            PrepareToggledReportOptions();
        }

        /// <summary>
        /// Gets or sets the remaining space.
        /// </summary>
        /// <value>The remaining space.</value>
        [DataMember] public long AvailableSpace { get; set; }

        /// <summary>
        /// Gets or sets the name of the disk.
        /// </summary>
        /// <value>The name of the disk.</value>
        [DataMember] public string DriveLetter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether monitor is triggered again.
        /// </summary>
        /// <value><c>true</c> if triggered again; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool IsTooggled { get; set; }

        /// <summary>
        /// Gets or sets the minimum space.
        /// </summary>
        /// <value>The minimum space.</value>
        [DataMember]
        public long MinimumSpace { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether auditing operation should be stopped on low space.
        /// </summary>
        /// <value><c>true</c> if auditing operation should be stopped on low space; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool ShouldStopAuditingOnLowSpace { get; set; }

        /// <summary>Report options for case when space becomes available.
        /// </summary>
        /// <value>The toggled report options.</value>
        [DataMember]
        public AlertReportOptions ToggledReportOptions { get; set; }

        /// <summary>
        /// Gets or sets the disk space unit.
        /// </summary>
        /// <value>The disk space unit.</value>
        [DataMember]
        public DiskSpaceUnit Unit { get; set; }

        #region ISchedulableAlert Methods

        /// <summary>
        /// Builds the default report body.
        /// </summary>
        /// <returns>System.String.</returns>
        public override string BuildDefaultReportBody(bool toggled = false)
        {
            // The placeholders in percent signs are alerting variables. They are replaced with the
            // values that MapAlertSpecificLiveValuesToVariables supplies.
            if (!toggled)
            {
                var sb = new StringBuilder();
                sb.Append("Low disk space was detected on drive '%DriveLetter%' storing the data files for SelsaRen Audit instance that monitors '%FriendlyServerName%'.");
                sb.Append(Environment.NewLine + Environment.NewLine);
                sb.AppendLine("Minimum disk space limit is %DiskMinimumSpace% %DiskSpaceUnit% and detected available space is %DiskAvailableSpace% %DiskSpaceUnit%.");
                return sb.ToString();
            }
            else
            {
                var bodySb = new StringBuilder();
                bodySb.Append("Free space is again available on drive '%DriveLetter%' on drive '%DriveLetter%' storing the data files for SelsaRen Audit instance that monitors '%FriendlyServerName%'.");
                bodySb.AppendLine();
                bodySb.AppendLine("Minimum disk space limit is %DiskMinimumSpace% %DiskSpaceUnit% and detected available space is %DiskAvailableSpace% %DiskSpaceUnit%.");
                return bodySb.ToString();
            }
        }

        /// <summary>
        /// Builds the default report subject.
        /// </summary>
        /// <returns>System.String.</returns>
        public override string BuildDefaultReportSubject(bool toggled = false)
        {
            if (!toggled)
            {
                return "Detected low disk space on instance '%FriendlyServerName%'.";
            }
            else
            {
                return "The disk space is once again available for instance '%FriendlyServerName%'.";
            }                
        }

        /// <summary>
        /// Check if alert-specific condition is met.
        /// </summary>
        /// <param name="observedData">Data from on-going alert checks.</param>
        /// <returns></returns>
        public override bool CheckAlertSpecificCondition(object observedData)
        {
            // Any input that is not a DiskStatus, including null, never meets the condition.
            DiskStatus status = observedData as DiskStatus;
            if (status == null)
                return false;

            // When IsTooggled is set, the condition is inverted. The monitor then fires when space
            // has recovered rather than when it is low.
            bool conditionMet = IsLowSpace(status);
            return IsTooggled ? !conditionMet : conditionMet;
        }

        /// <summary>
        /// Determots is there low space available.
        /// </summary>
        /// <param name="status">The status.</param>
        /// <returns><c>true</c> if there is low space available, <c>false</c> otherwise.</returns>
        public bool IsLowSpace(DiskStatus status)
        {
            // This has a side effect: AvailableSpace is overwritten on every check, so the reports
            // and ToString show the last measured value.
            AvailableSpace = FileSystemHelper.BytesToUnit(status.AvailableFreeSpace, Unit);
            
            // The comparison is strict, so space exactly equal to the minimum does not count as
            // low.
            return AvailableSpace < MinimumSpace;
        }

        /// <summary>
        /// Prepares the reports.
        /// </summary>
        /// <param name="observedData">The observed data.</param>
        /// <returns>List&lt;AlertReport&gt;.</returns>
        public override List<AlertReport> PrepareReports(object observedData)
        {
            var reports = new List<AlertReport>();

            // Input that is not a DiskStatus produces an empty list rather than an exception.
            DiskStatus diskStatus = observedData as DiskStatus;
            if (diskStatus == null)
                return reports;

            DriveLetter = diskStatus.DriveLetter;

            // This is called only to refresh AvailableSpace in Unit before the reports are built.
            // Its return value is ignored, because the caller has already decided the condition.
            IsLowSpace(diskStatus);

            // IsTooggled picks the option set. Without the toggle the low-space report uses
            // ReportOptions; with it the recovery report uses ToggledReportOptions.
            if (!IsTooggled)
            {
                LogHelper.Warn("Low disk space detected. {0} bytes", diskStatus.AvailableFreeSpace);
                reports.Add(new AlertReport()
                            {
                                AlertId = Id,
                                AlertName = Name,
                                InstanceId = InstanceId,
                                Options = FillOptions(ReportOptions, diskStatus)
                            });
            }
            else
            {
                LogHelper.Warn("Enough disk space available again. {0} bytes", diskStatus.AvailableFreeSpace);
                reports.Add(new AlertReport()
                            {
                                AlertId = Id,
                                AlertName = Name,
                                InstanceId = InstanceId,
                                Options = FillOptions(ToggledReportOptions, diskStatus)
                            });
            }

            return reports;
        }

        /// <summary>
        /// Prepares the toggled report options.
        /// </summary>
        public void PrepareToggledReportOptions()
        {
            // Only empty values are replaced, so a title or summary the user supplied is kept.
            if (string.IsNullOrEmpty(ToggledReportOptions.UserTitle))
            {
                ToggledReportOptions.UserTitle = BuildDefaultReportSubject(true);
            }

            if (string.IsNullOrEmpty(ToggledReportOptions.UserSummary))
            {
                ToggledReportOptions.UserSummary = BuildDefaultReportBody(true);
            }
        }

        #endregion

        #region Overrides of object

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format("Trigger a {0} severity alert for the following servers:", ReportOptions.Severity.ToString().ToLower()));
            sb.AppendLine();
            Servers.Select(p => p.GetFriendlyName())
                .Foreach(p => sb.AppendLine(" ".PadRight(8) + p));

            sb.AppendLine("When the following condition is met:");
            // MinimumSpace is shown in the configured Unit, using that unit's enum description.
            sb.AppendLine(string.Format("Space on drive hosting trace files is less than {0} {1}.", MinimumSpace, Unit.GetDescriptionFromEnum()));
            sb.Append(Environment.NewLine);
            sb.AppendLine(string.Format("Auditing {0} stop when this alert is triggered until the space is freed.", ShouldStopAuditingOnLowSpace? "will":"will not"));

            // The email block is added only when the notification flags include ByEmail.
            if (ReportOptions.NotificationOptions.HasFlag(InformMe.ByEmail))
            {
                sb.Append(Environment.NewLine);
                sb.AppendLine(AlertingResources.Alert_Description_Email);
                sb.Append(" ".PadRight(8) + ReportOptions.EmailTo);
            }

            return sb.ToString();
        }
        #endregion

        #region Overrides of SystemMonitor
        
        /// <summary>
        /// The four variables listed here must match the keys that
        /// MapAlertSpecificLiveValuesToVariables fills.
        /// </summary>
        internal override List<AlertingVariable> CreateAlertSpecificVariables()
        {
            var variables = new List<AlertingVariable>
                                {
                                    new AlertingVariable(AlertingVariableType.DiskSpaceMonitorDiskMinimumSpace),
                                    new AlertingVariable(AlertingVariableType.DiskSpaceMonitorDiskAvailableSpace),
                                    new AlertingVariable(AlertingVariableType.DiskSpaceMonitorDiskSpaceUnit),
                                    new AlertingVariable(AlertingVariableType.DiskSpaceMonitorDriveLetter),
                                };
            return variables;
        }

        internal override Dictionary<AlertingVariableType, string> MapAlertSpecificLiveValuesToVariables(object observedData)
        {
            // Null or other input gives an empty map, so no variables are substituted.
            DiskStatus diskStatus = observedData as DiskStatus;
            if (diskStatus == null)
                return new Dictionary<AlertingVariableType, string>();


            // AvailableSpace is converted the same way as in IsLowSpace, so the text shows the
            // same figure that the threshold check compared.
            AvailableSpace = FileSystemHelper.BytesToUnit(diskStatus.AvailableFreeSpace, Unit);
            DriveLetter = diskStatus.DriveLetter;

            var dictionary = new Dictionary<AlertingVariableType, string>()
                                 {
                                     {AlertingVariableType.DiskSpaceMonitorDiskMinimumSpace, GetStringValue(MinimumSpace)},
                                     {AlertingVariableType.DiskSpaceMonitorDiskAvailableSpace, GetStringValue(AvailableSpace)},
                                     {AlertingVariableType.DiskSpaceMonitorDiskSpaceUnit, GetStringValue(Unit.GetDescriptionFromEnum())},
                                     {AlertingVariableType.DiskSpaceMonitorDriveLetter, GetStringValue(DriveLetter)},
                                 };
            return dictionary;
        }
        #endregion
    }
}

namespace SelsaRen.Comply.Shared.Alerts
{
    using SelsaRen.Comply.Shared.Alerts.Resources;
    using SelsaRen.Comply.Shared.Helpers;
    using System;
    using System.Data.SqlClient;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// This class describes a disk usage monitor that checks how big the Comply central repository database file is.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CrdSizeMonitor : SystemMonitor, IToggleableMonitor
    {
        /// <summary>
        /// Constructs a new <see cref="CrdSizeMonitor"/>.
        /// </summary>
        public CrdSizeMonitor()
            : this(2, DiskSpaceUnit.Gigabyte)
        { }

        /// <summary>
        /// Constructs a new <see cref="CrdSizeMonitor"/>.
        /// </summary>
        public CrdSizeMonitor(long maximumCrdSize, DiskSpaceUnit unit)
            : base(DateTimeOffset.Now, 60, TimeUnit.Second)
        {
            // The base constructor always gets 60 seconds. The size limit is kept in the given
            // unit and compared against sizes converted to the same unit.
            MaximumCrdSize = maximumCrdSize;
            Unit = unit;

            AlertType = AlertType.SystemCrdFileSize;
            Name = AlertingResources.CentralRepositoryDatabaseSizeAlert_DefaultName;

            // Size alerts are not throttled, so each crossing of the limit can be reported.
            ReportOptions.ThrottleReports = false;

            // Empty title and summary let PrepareToggledReportOptions put in the 'back to normal'
            // defaults.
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

            // This must follow the assignments above, because the toggled preparation reads
            // ToggledReportOptions.
            PrepareReportOptions();
            PrepareToggledReportOptions();
        }

        /// <summary>
        /// Remembers the actual 'current' CRD size (unit defined by <see cref="Unit"/>)
        /// </summary>
        [DataMember]
        public long CrdSize { get; set; }

        /// <summary>
        /// True if this is the 'toggled' monitor which should keep track of whether a 'normal' monitor has been triggered. 'Toggled' monitors are used to report
        /// that a problem has been corrected
        /// </summary>
        [DataMember]
        public bool IsTooggled { get; set; }

        /// <summary>
        /// Maximum allowed size of the Comply central repository database
        /// </summary>
        [DataMember]
        public long MaximumCrdSize { get; set; }

        /// <summary>
        /// If this flag is set, the alert should stop collecting of audit data from associated SQL Server instance
        /// when the CRD grows bigger then <see cref="MaximumCrdSize"/>>
        /// Applicable to Comply tables only.
        /// This property was added in order to stay consistent with <see cref="DiskFreeSpaceMonitor.StopPackageLoadingOnTrigger" />.
        /// </summary>
        [DataMember]
        public bool StopPackageLoadingOnTrigger { get; set; }

        /// <summary>
        /// Reporting options associated with raised 'toggled' alerts. 'Toggled' alerts are those that report that a previously raised
        /// alert has been fixed. Options can be applied in the same manner as <see cref="SystemMonitor.ReportOptions"/>
        /// </summary>
        [DataMember]
        public AlertReportOptions ToggledReportOptions { get; set; }

        /// <summary>
        /// Represents the size unit for the associated <c>MaximumCrdSize</c>
        /// </summary>
        [DataMember]
        public DiskSpaceUnit Unit { get; set; }

        /// <summary>
        /// Builds a default body for a notification for a raised alert associated with this monitor
        /// </summary>
        /// <param name="toggled">True if the default body should be created by a target 'toggled' monitor</param>
        /// <returns>A descriptive default notification body</returns>
        public override string BuildDefaultReportBody(bool toggled = false)
        {
            if (!toggled)
            {
                StringBuilder sb = new StringBuilder();
                // Sb.Append is used here, not AppendLine, so the two explicit newlines below leave
                // exactly one blank line.
                sb.Append(string.Format(AlertingResources.CentralRepositoryDatabaseSizeAlert_DefaultBodyLine1_NotOk, "SelsaRenCrd"));
                sb.Append(Environment.NewLine);
                sb.Append(Environment.NewLine);
                sb.AppendLine(AlertingResources.CentralRepositoryDatabaseSizeAlert_DefaultBodyLine2);
                return sb.ToString();
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(string.Format(AlertingResources.CentralRepositoryDatabaseSizeAlert_DefaultBodyLine1_Ok, "SelsaRenCrd"));
                sb.AppendLine();
                sb.AppendLine(AlertingResources.CentralRepositoryDatabaseSizeAlert_DefaultBodyLine2);
                return sb.ToString();
            }
        }

        /// <summary>
        /// Builds a default subject for a notification for a raised alert associated with this monitor
        /// </summary>
        /// <param name="toggled">True if the default subject should be created by a target 'toggled' monitor</param>
        /// <returns>A descriptive default notification subject</returns>
        public override string BuildDefaultReportSubject(bool toggled = false)
        {
            if (!toggled)
                return AlertingResources.CentralRepositoryDatabaseSizeAlert_DefaultSubject_NotOk;
            else
                return AlertingResources.CentralRepositoryDatabaseSizeAlert_DefaultSubject_Ok;
        }

        /// <summary>
        /// Checks a monitor-specific condition for the passed object that may have raised an alert. This method is monitor implementation-specific.
        /// </summary>
        /// <param name="observedData">An object that might have raised an alert</param>
        /// <returns>True if an alert should be raised for the associated monitor</returns>
        public override bool CheckAlertSpecificCondition(object observedData)
        {
            // The observed data must be a boxed long holding a byte count; any other type or null
            // throws here.
            long crdSizeBytes = (long)observedData;
            // Conversion to Unit happens before the comparison, so MaximumCrdSize and the current
            // size share one unit.
            long currentSize = FileSystemHelper.BytesToUnit(crdSizeBytes, Unit);

            // The converted size is stored so that MapAlertSpecificLiveValuesToVariables can
            // report it later.
            CrdSize = currentSize;

            // A normal monitor fires only above the limit, and a toggled one fires at or below it.
            // A size exactly at the limit counts as normal.
            if (IsTooggled == false)
            {
                if (currentSize > MaximumCrdSize)
                    return true;
                else return false;
            }
            else
            {
                if (currentSize <= MaximumCrdSize
                    )
                    return true;
                else return false;
            }
        }
        /// <summary>
        /// Prepares one or several <see cref="AlertReport"/>s based on the passed object that may have raised an alert. This method is monitor implementation-specific.
        /// </summary>
        /// <param name="observedData">An object that might have raised an alert</param>
        /// <returns>A list of reports for each raised alert</returns>
        public override List<AlertReport> PrepareReports(object observedData)
        {
            List<AlertReport> reports = new List<AlertReport>();

            // This log line and the report use the raw byte count, not the converted CrdSize.
            long crdSizeBytes = (long)observedData;

            if (IsTooggled == false)
            {
                LogHelper.Warn(
                    "Detected that central repository database has grown too large - {0} bytes",
                    crdSizeBytes);

                AlertReport report = new AlertReport
                {
                    AlertId = Id,
                    AlertName = Name,
                    InstanceId = InstanceId,
                    Options = FillOptions(ReportOptions, crdSizeBytes)
                };

                reports.Add(report);
            }
            else
            {
                LogHelper.Warn(
                    "Detected that central repository database is back to normal - {0} bytes",
                    crdSizeBytes);

                // Raise a "toggled" alert
                reports.Add(new AlertReport { AlertId = Id, AlertName = Name, InstanceId = InstanceId, Options = FillOptions(ToggledReportOptions, crdSizeBytes) });
            }

            return reports;
        }

        /// <summary>
        /// Prepares a toggled monitor for notification reporting options.
        /// This method should be used after restoring the monitor from persistence.
        /// </summary>
        public void PrepareToggledReportOptions()
        {
            // Only empty values are replaced, so saved user texts survive a restore from
            // persistence.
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
            sb.AppendLine(string.Format(AlertingResources.UniversalAlertDescription2_Line1, this.ReportOptions.Severity.ToString().ToLower()));
            sb.AppendLine(string.Format(AlertingResources.CentralRepositoryDatabaseSizeAlert_Description_Line2, this.MaximumCrdSize, this.Unit.GetDescriptionFromEnum()));
            sb.Append(Environment.NewLine);
            // The package-loading sentence always appears, whether StopPackageLoadingOnTrigger is
            // set or not.
            sb.Append(StopPackageLoadingOnTrigger ? AlertingResources.SystemAlert_PackageCollecting_WillStop : AlertingResources.SystemAlert_PackageCollecting_WillNotStop);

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
                new AlertingVariable(AlertingVariableType.CrdSizeMonitorMaximumCrdSize),
                new AlertingVariable(AlertingVariableType.CrdSizeMonitorCrdSize),
                new AlertingVariable(AlertingVariableType.CrdSizeMonitorCrdSizeUnit),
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
                { AlertingVariableType.CrdSizeMonitorMaximumCrdSize, GetStringValue(this.MaximumCrdSize) },
                { AlertingVariableType.CrdSizeMonitorCrdSize, GetStringValue(this.CrdSize) },
                { AlertingVariableType.CrdSizeMonitorCrdSizeUnit, GetStringValue(this.Unit.GetDescriptionFromEnum()) },
            };

            return variables;
        }
    }
}

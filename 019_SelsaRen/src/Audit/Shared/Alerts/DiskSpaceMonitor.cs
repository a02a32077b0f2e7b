/*
 * Raises an alert when free space on the drive holding the data files falls below a minimum, and
 * in its toggled form when the space comes back. Each check converts the byte count in the
 * observed DiskStatus into the chosen unit, stores it in AvailableSpace and compares it with
 * MinimumSpace. IsTooggled inverts that outcome and also picks which of the two option sets
 * PrepareReports fills: ReportOptions for low space or ToggledReportOptions for recovery. The four
 * disk values are exposed as template variables and refreshed from the DiskStatus each time they
 * are mapped.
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

using SelsaRen.Audit.Shared.Helpers;
using SelsaRen.Audit.Shared.Properties;
using SelsaRen.Audit.Shared.SystemStatus.StatusTypes;
using SelsaRen.Common.Logging;

#endregion

namespace SelsaRen.Audit.Shared.Alerts
{
    /// <summary>
    /// This monitor checks the system for available disk space and triggers an alert when it is lower then specified free space on specified drive
    /// It also contains a toggled version that is triggered when the required space is available again.
    /// </summary>
    [DataContract]
    public class DiskSpaceMonitor : SystemMonitor, IToggleableMonitor
    {

        #region construct

        public DiskSpaceMonitor()
            : this(0, DiskSpaceUnit.Kilobyte)
        {
        }

        public DiskSpaceMonitor(long minimumSpace, DiskSpaceUnit unit)
            : base(DateTimeOffset.Now, 60, TimeUnit.Second)
        {
            MinimumSpace = minimumSpace;
            Unit = unit;
            Name = "Low disk space monitor";
            // Low-space reports are not throttled and carry high severity; the recovery options
            // below default to low severity.
            ReportOptions.ThrottleReports = false;
            ReportOptions.Severity = Severity.High;

            // Must be assigned before PrepareToggledReportOptions runs, because that method reads
            // its title and summary.
            ToggledReportOptions = new AlertReportOptions
            {
                EmailTo = string.Empty,
                NotificationOptions = InformMe.ThroughGui,
                ThrottleReports = false,
                ShouldBeAggregated = false,
                Severity = Severity.Low,
                UserTitle = string.Empty,
                UserSummary = string.Empty
            };

            // Defaults to true; ToString reports it as whether auditing will stop.
            ShouldStopAuditingOnLowSpace = true;

            PrepareReportOptions();
            PrepareToggledReportOptions();
        }
        #endregion
        #region public

        [DataMember]
        public long AvailableSpace { get; set; }
        /// <summary>
        /// Gets or sets the drive letter.
        /// </summary>
        /// <value>
        /// The drive letter.
        /// </value>
        [DataMember]
        public string DriveLetter { get; set; }
        [DataMember]
        public bool IsTooggled { get; set; }
        [DataMember]
        public long MinimumSpace { get; set; }
        [DataMember]
        public bool ShouldStopAuditingOnLowSpace { get; set; }
        [DataMember]
        public AlertReportOptions ToggledReportOptions { get; set; }
        [DataMember]
        public DiskSpaceUnit Unit { get; set; }
        public override string BuildDefaultReportBody(bool toggled = false)
        {
            // The low-space body and the recovery body differ in their opening sentence and in the
            // line break after it.
            if (!toggled)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(
                    "Low disk space was detected on drive '%DriveLetter%' storing the data files for SelsaRen Audit instance that monitors '%FriendlyServerName%'.");
                sb.Append(Environment.NewLine);
                sb.Append(Environment.NewLine);
                sb.AppendLine(
                    "Minimum disk space limit is %DiskMinimumSpace% %DiskSpaceUnit% and detected available space is %DiskAvailableSpace% %DiskSpaceUnit%.");

                return sb.ToString();
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(
                    "Free space is again available on drive '%DriveLetter%' storing the data files for SelsaRen Audit instance that monitors '%FriendlyServerName%'.");
                sb.AppendLine();
                sb.AppendLine(
                    "Minimum disk space limit is %DiskMinimumSpace% %DiskSpaceUnit% and detected available space is %DiskAvailableSpace% %DiskSpaceUnit%.");
                return sb.ToString();
            }
        }

        public override string BuildDefaultReportSubject(bool toggled = false)
        {
            // The same flag picks both the subject and the body, so PrepareToggledReportOptions
            // gets the recovery wording.
            return toggled
                ? "The disk space is once again available for instance '%FriendlyServerName%'."
                : "Detected low disk space on instance '%FriendlyServerName%'.";
        }

        public override bool CheckAlertSpecificCondition(object observedData)
        {
            // Observed data other than a DiskStatus never triggers.
            DiskStatus diskStatus = observedData as DiskStatus;
            if (diskStatus == null)
            {
                return false;
            }

            // Example: with 40 available and a minimum of 50 the space is low; untoggled this
            // returns true, while toggled it returns false until the available space reaches 50 or
            // more.
            bool lowSpace = IsLowSpace(diskStatus);
            if (IsTooggled)
            {
                return !lowSpace;
            }

            return lowSpace;
        }

        public bool IsLowSpace(DiskStatus status)
        {
            // Side effect: stores the converted value so that the next report shows it. The
            // comparison is strict, so available space equal to the minimum is not low.
            AvailableSpace = FileSystemHelper.BytesToUnit(status.AvailableFreeSpace, Unit);
            return AvailableSpace < MinimumSpace;
        }

        public override List<AlertReport> PrepareReports(object observedData)
        {
            var options = new List<AlertReport>();
            DiskStatus status = observedData as DiskStatus;
            // Returning early keeps FillOptions from running without the disk values that
            // FillTemplate needs for its lookups.
            if (status == null)
            {
                return options;
            }

            DriveLetter = status.DriveLetter;
            // Called only to refresh AvailableSpace; the result is ignored because CheckCondition
            // has already run CheckAlertSpecificCondition.
            IsLowSpace(status);

            if (!IsTooggled)
            {
                // The log shows raw bytes, not the converted unit.
                Logger.Warning("Low disk space detected. {0} bytes", status.AvailableFreeSpace);
                options.Add(new AlertReport()
                {
                    AlertId = Id,
                    AlertName = Name,
                    InstanceId = InstanceId,
                    Options =FillOptions(ReportOptions, status)
                });
                
            }
            else
            {
                Logger.Warning("Enough disk space available again. {0} bytes", status.AvailableFreeSpace);
                options.Add(new AlertReport()
                {
                    AlertId = Id,
                    AlertName = Name,
                    InstanceId = InstanceId,
                    Options = FillOptions(ToggledReportOptions, status)
                });

            }
            return options;
        }

        public void PrepareToggledReportOptions()
        {
            // Mirrors PrepareReportOptions for the recovery set, filling only empty fields.
            if (string.IsNullOrEmpty(ToggledReportOptions.UserTitle))
                ToggledReportOptions.UserTitle = BuildDefaultReportSubject(true);

            if (string.IsNullOrEmpty(ToggledReportOptions.UserSummary))
                ToggledReportOptions.UserSummary = BuildDefaultReportBody(toggled: true);
        }
        public override string ToString()
        {
            StringBuilder b = new StringBuilder();
            // Names the threshold, the unit's description text and whether auditing stops; the
            // text also serves as Description and as the AlertCondition value.
            b.Append(string.Format("Trigger a {0} severity alert for the following servers:",
                ReportOptions.Severity.ToString().ToLower()));
            b.AppendLine();

            foreach (string server in Servers.Select(p => p.GetFriendlyName()))
            {
                b.AppendLine(" ".PadRight(8) + server);
            }

            b.AppendLine("When the following condition is met:");
            b.AppendLine(string.Format("Space on drive hosting trace files is less than {0} {1}.", MinimumSpace,
                Unit.GetDescriptionFromEnum()));
            b.Append(Environment.NewLine);
            b.AppendLine(string.Format("Auditing {0} stop when this alert is triggered until the space is freed.",
                ShouldStopAuditingOnLowSpace ? "will" : "will not"));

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
            return new List<AlertingVariable>()

                {
                    new AlertingVariable(AlertingVariableType.DiskSpaceMonitorDiskMinimumSpace),
                    new AlertingVariable(AlertingVariableType.DiskSpaceMonitorDiskAvailableSpace),
                    new AlertingVariable(AlertingVariableType.DiskSpaceMonitorDiskSpaceUnit),
                    new AlertingVariable(AlertingVariableType.DiskSpaceMonitorDriveLetter)
                };
        }

        internal override Dictionary<AlertingVariableType, string> MapAlertSpecificLiveValuesToVariables(
            object observedData)
        {
            DiskStatus diskStatus = observedData as DiskStatus;
            if (diskStatus == null)
                return new Dictionary<AlertingVariableType, string>();


            // Recomputed here as well, so the template shows values from this DiskStatus even when
            // IsLowSpace was not called with it.
            AvailableSpace = FileSystemHelper.BytesToUnit(diskStatus.AvailableFreeSpace, Unit);
            DriveLetter = diskStatus.DriveLetter;

            // Every value passes through GetStringValue; the unit goes in as its description text,
            // not its enum name.
            return new Dictionary<AlertingVariableType, string>()

                {
                    {
                        AlertingVariableType.DiskSpaceMonitorDiskMinimumSpace,
                        GetStringValue(MinimumSpace)
                        },
                    {
                        AlertingVariableType.DiskSpaceMonitorDiskAvailableSpace,
                        GetStringValue(AvailableSpace)
                        },
                    {
                        AlertingVariableType.DiskSpaceMonitorDiskSpaceUnit,
                        GetStringValue(Unit.GetDescriptionFromEnum())
                        },
                    {
                        AlertingVariableType.DiskSpaceMonitorDriveLetter,
                        GetStringValue(DriveLetter)
                        }
                };
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Audit.Shared.Helpers;
using SelsaRen.Audit.Shared.Types.Entities;
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit.Shared.Alerts
{
    /// <summary>
    /// Compares the repository database size, converted to Unit, against MaximumCrdSize; the
    /// condition flips between exceeding and returning to the limit depending on IsTooggled.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class CrdSizeMonitor : SystemMonitor, IToggleableMonitor
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="maximumCrdSize"></param>
        /// <param name="unit"></param>
        public CrdSizeMonitor(long maximumCrdSize, DiskSpaceUnit unit)
            : base(DateTimeOffset.Now, 60, TimeUnit.Second)
        {
            MaximumCrdSize = maximumCrdSize;
            Unit = unit;
            AlertType = AlertType.SystemCrdFileSize;
            Name = Properties.AlertingResources.CentralRepositoryDatabaseSizeAlert_DefaultName;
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
            PrepareReportOptions();
            PrepareToggledReportOptions();
        }

        /// <summary>
        /// Constructor for serialization/deserialization purposes only.
        /// </summary>
        public CrdSizeMonitor()
            : this(2, DiskSpaceUnit.Gigabyte) { }

        /// <summary>
        /// Current central repository database size.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public long CrdSize { get; set; }
        /// <summary>
        /// Custom logic for toggled alert state.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool IsTooggled { get; set; }
        /// <summary>
        /// Maximum central repository database size that will not trigger an alert.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public long MaximumCrdSize { get; set; }
        [System.Runtime.Serialization.DataMember]
        /// <summary>
        /// Indicates if packet loading should be stopped on trigger.
        /// </summary>
        public bool StopPackageLoadingOnTrigger { get; set; }
        /// <summary>
        /// Local parameters to customize report specific settings
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public AlertReportOptions ToggledReportOptions { get; set; }
        /// <summary>
        /// Size unit.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public DiskSpaceUnit Unit { get; set; }

        /// <summary>
        /// Implementation of IToggeableAlert interface.
        /// </summary>
        /// <param name="toggled"></param>
        /// <returns></returns>
        public override string BuildDefaultReportBody(bool toggled = false)
        {
            if (!toggled)
            {
                StringBuilder builder = new StringBuilder();
                // Append rather than AppendLine, so the two newlines below produce exactly one
                // empty line after the first line.
                builder.Append(String.Format(Properties.AlertingResources.CentralRepositoryDatabaseSizeAlert_DefaultBodyLine1_NotOk, "SelsaRenCrd"));
                builder.Append(Environment.NewLine); //this line is a kind of work-around for rich text format issues in emails
                builder.Append(Environment.NewLine); //this line is a kind of work-around for rich text format issues in emails
                builder.AppendLine(Properties.AlertingResources.CentralRepositoryDatabaseSizeAlert_DefaultBodyLine2);
                return builder.ToString();
            }
            StringBuilder builderOk = new StringBuilder();
            builderOk.Append(String.Format(Properties.AlertingResources.CentralRepositoryDatabaseSizeAlert_DefaultBodyLine1_Ok, "SelsaRenCrd"));
            builderOk.AppendLine();
            builderOk.AppendLine(Properties.AlertingResources.CentralRepositoryDatabaseSizeAlert_DefaultBodyLine2);
            return builderOk.ToString();
        }

        public override string BuildDefaultReportSubject(bool toggled = false)
        {
            if (!toggled)
            {
                return Properties.AlertingResources.CentralRepositoryDatabaseSizeAlert_DefaultSubject_NotOk;
            }
            return Properties.AlertingResources.CentralRepositoryDatabaseSizeAlert_DefaultSubject_Ok;
        }

        /// <summary>
        /// Evaluates whether the database size is properly maintained.
        /// </summary>
        /// <param name="observedData"></param>
        /// <returns></returns>
        /// <remarks>This alert is specific from the point that, contrary to others, condition can have different values for triggering and toggling alert.
        /// If condition for triggering alert is true, alert will then enter toggled state and condition for toggling alert will be checked next time. When it is verified, description for
        /// user will be sent. If condition for triggering alert is false, description for user will not be dispatched, and condition for triggering alert will be checked next time.</remarks>
        public override bool CheckAlertSpecificCondition(object observedData)
        {
            // observedData must be a boxed long holding a byte count; any other type throws on the
            // cast. The conversion result is compared in whole units, so rounding in BytesToUnit
            // decides where the threshold falls.
            long crdSize = FileSystemHelper.BytesToUnit((long)observedData, Unit);
            // Stored so the size variable reflects the last check, in Unit, not bytes.
            CrdSize = crdSize;
            // This method never changes IsTooggled; which branch runs depends on the flag being
            // flipped elsewhere between checks.
            if (!IsTooggled)
            {
                // Strictly greater triggers: a size equal to the maximum does not fire, but it
                // does count as back to normal once toggled.
                if (crdSize > MaximumCrdSize)
                {
                    return true;
                }
            }
            else
            {
                if (crdSize <= MaximumCrdSize)
                {
                    return true;
                }
            }
            return false;
        }

        public override List<AlertReport> PrepareReports(object observedData)
        {
            List<AlertReport> result = new List<AlertReport>();
            // The report and log use the raw byte count, while CrdSize holds the converted value.
            long crdSize = (long)observedData;
            // Exactly one report is built per call, chosen by the same flag that
            // CheckAlertSpecificCondition read, so both must see the same IsTooggled value.
            if (!IsTooggled)
            {
                Logger.Warning("Detected that central repository database has grown too large - {0} bytes", crdSize);
                AlertReport report = new AlertReport()
                {
                    AlertId = Id,
                    AlertName = Name,
                    InstanceId = InstanceId,
                    Options = FillOptions(ReportOptions, crdSize)
                };
                result.Add(report);
            }
            else
            {
                Logger.Warning("Detected that central repository database is back to normal - {0} bytes", crdSize);
                result.Add(new AlertReport()
                {
                    AlertId = Id,
                    AlertName = Name,
                    InstanceId = InstanceId,
                    Options = FillOptions(ToggledReportOptions, crdSize)
                });
            }
            return result;
        }

        /// <summary>
        /// Populate ToggledAlertOptions parameters in case they weren't set by user.
        /// </summary>
        public void PrepareToggledReportOptions()
        {
            if (String.IsNullOrEmpty(ToggledReportOptions.UserTitle))
            {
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
            builder.AppendLine(String.Format(Properties.AlertingResources.UniversalAlertDescription2_Line1, ReportOptions.Severity.ToString().ToLower()));
            builder.AppendLine(String.Format(Properties.AlertingResources.CentralRepositoryDatabaseSizeAlert_Description_Line2, MaximumCrdSize, EnumHelper.GetDescriptionFromEnum(Unit)));
            builder.Append(Environment.NewLine);
            // No newline follows this line unless the e-mail section is appended.
            builder.Append(StopPackageLoadingOnTrigger ? Properties.AlertingResources.SystemAlert_PackageCollecting_WillStop : Properties.AlertingResources.SystemAlert_PackageCollecting_WillNotStop);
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
                new AlertingVariable(AlertingVariableType.CrdSizeMonitorMaximumCrdSize),
                new AlertingVariable(AlertingVariableType.CrdSizeMonitorCrdSize),
                new AlertingVariable(AlertingVariableType.CrdSizeMonitorCrdSizeUnit)
            };
        }

        internal override Dictionary<AlertingVariableType, string> MapAlertSpecificLiveValuesToVariables(object observedData)
        {
            return new Dictionary<AlertingVariableType, string>()
            {
                {AlertingVariableType.CrdSizeMonitorMaximumCrdSize, GetStringValue(MaximumCrdSize)},
                {AlertingVariableType.CrdSizeMonitorCrdSize, GetStringValue(CrdSize)},
                {AlertingVariableType.CrdSizeMonitorCrdSizeUnit, GetStringValue(EnumHelper.GetDescriptionFromEnum(Unit))},                
            };
        }
    }
}

namespace SelsaRen.Comply.Shared.Alerts
{
    using System;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text;
    using SelsaRen.Comply.Shared.Types.Entities;

    /// <summary>
    /// Represents the monitor which alerts if specified amount of space is free
    /// on defined drive.
    /// </summary>
    [Serializable]
    [DataContract]
    public class DiskSpaceMonitor : SystemMonitor, IToggleableMonitor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiskSpaceMonitor"/> class.
        /// Default check is every 30 seconds for free space to be less than the default (0).
        /// </summary>
        public DiskSpaceMonitor()
            : this(0, DiskSpaceUnit.Kilobyte)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DiskSpaceMonitor"/> class 
        /// with the given minimum disk space. It will check on every 30 seconds
        /// for minimum disk space on all servers. 
        /// </summary>
        /// <param name="minimumSpace">The minimum space necessary.</param>
        /// <param name="unit">Unit in which space is defined.</param>
        public DiskSpaceMonitor(long minimumSpace, DiskSpaceUnit unit)
            : base(DateTimeOffset.Now, TimeSpan.FromSeconds(30))
        {
            // A limit of 0, the default, means free space can never be below it, so a monitor with
            // default settings never fires.
            MinimumSpace = minimumSpace;
            Unit = unit;
            Name = "Low disk space monitor";

            ToggledReportOptions = new AlertReportOptions
            {
                EmailTo = string.Empty,
                NotificationOptions = InformMe.ThroughGui,
                ThrottleReports = true,
                ShouldBeAggregated = false,
                Summary = string.Empty,
                Severity = Severity.Medium,
                UserTitle = string.Empty,
                UserSummary = string.Empty,
            };

            // On by default; the text from ToString tells the user the choice either way.
            ShouldStopAuditingOnLowSpace = true;

            // The toggled options need to exist before the step after this one, which fills empty
            // text in them.
            PrepareReportOptions();

            PrepareToggledReportOptions();
        }

        /// <summary>
        /// Gets or sets if the monitor is already in toggled mode.
        /// Monitor is in toggled mode once a report is issued one time
        /// and then not issued until the condition is opposite.
        /// </summary>
        [DataMember]
        public bool IsTooggled { get; set; }

        /// <summary>
        /// Gets or sets if auditing instance should stop
        /// if this monitor triggers the alert.
        /// </summary>
        [DataMember]
        public bool ShouldStopAuditingOnLowSpace { get; set; }

        /// <summary>
        /// Gets or sets the configuration for report in toggled mode.
        /// </summary>
        [DataMember]
        public AlertReportOptions ToggledReportOptions { get; set; }

        #region AlertsMonitorAbstracts

        /// <summary>
        /// Prepares the toggled report overriding any custom title and summary with default report.
        /// If no custom title nor summary were specified, will generate default.
        /// </summary>
        public void PrepareToggledReportOptions()
        {
            // Only fills empty fields, so text the user typed for the toggled report is kept.
            if (string.IsNullOrEmpty(ToggledReportOptions.UserTitle))
                ToggledReportOptions.UserTitle = BuildDefaultReportSubject(true);

            if (string.IsNullOrEmpty(ToggledReportOptions.UserSummary))
                ToggledReportOptions.UserSummary = BuildDefaultReportBody(true);
        }

        /// <summary>
        /// Builds subject for report of monitor. 
        /// </summary>
        /// <param name="toggled">True if the monitor is in toggled mode.</param>
        /// <returns>Subject for report.</returns>
        public override string BuildDefaultReportSubject(bool toggled = false)
        {
            if (!toggled)
                return "Detected low disk space on instance '$FriendlyServerName$'.";
            else
                return "The disk space is once again available for instance '$FriendlyServerName$'.";
        }

        /// <summary>
        /// Converts the monitor to human readable string.
        /// </summary>
        /// <returns>If monitor has not been configured will return empty string.
        /// Otherwise will return sentence in which this monitor is described.</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format("Trigger a {0} severity alert for the following servers:",
                             ReportOptions.Severity.ToString().ToLower()));
            sb.AppendLine();

            // Unlike the audit event monitor, no blank line comes before the condition text.
            Servers.Select(p => Alert.GetFriendlyName(p))
                    .Foreach(p =>
                    {
                        sb.AppendLine(" ".PadRight(8) + p);
                    });

            sb.AppendLine("When the following condition is met:");
            sb.AppendLine(string.Format("Space on drive hosting trace files is less than {0} {1}.",
                           MinimumSpace, EnumHelper.GetDescriptionFromEnum(Unit)));
            sb.Append(Environment.NewLine);
            sb.AppendLine(string.Format("Auditing {0} stop when this alert is triggered until the space is freed.",
                          ShouldStopAuditingOnLowSpace ? "will" : "will not"));

            if (ReportOptions.NotificationOptions.HasFlag(InformMe.ByEmail))
            {
                sb.Append(Environment.NewLine);
                sb.AppendLine("Notify me via email to:");
                sb.Append(" ".PadRight(8) + ReportOptions.EmailTo);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Builds report body for the monitor. 
        /// </summary>
        /// <param name="toggled">True if the monitor is in toggled mode.</param>
        /// <returns>Report body.</returns>
        public override string BuildDefaultReportBody(bool toggled = false)
        {
            if (!toggled)
            {
                StringBuilder sb = new StringBuilder();
                // $FriendlyServerName$ is not added in this class's map, so its value has to come
                // from the shared fields.
                sb.Append("Low disk space was detected on drive '$DriveLetter$' storing the data files for SelsaRen Audit instance that monitors '$FriendlyServerName$'.");
                sb.AppendLine();
                sb.AppendLine("Minimum disk space limit is $DiskMinimumSpace$ $DiskSpaceUnit$ and detected available space is $DiskAvailableSpace$ $DiskSpaceUnit$.");
                return sb.ToString();
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Free space is again available on drive '$DriveLetter$' storing the data files for SelsaRen Audit instance that monitors '$FriendlyServerName$'.");
                sb.AppendLine();
                sb.AppendLine("Minimum disk space limit is $DiskMinimumSpace$ $DiskSpaceUnit$ and detected available space is $DiskAvailableSpace$ $DiskSpaceUnit$.");

                return sb.ToString();
            }

        }

        /// <summary>
        /// Uses Add, so a key already in the map throws instead of being replaced.
        /// </summary>
        internal override void AddAlertSpecificFieldsToMap(ref System.Collections.Generic.Dictionary<string, string> input)
        {
            input.Add("$DiskMinimumSpace$", GetStringValue(MinimumSpace));
            // AvailableSpace is assumed to be in the same unit as MinimumSpace, so one unit label
            // serves both numbers.
            input.Add("$DiskAvailableSpace$", GetStringValue(AvailableSpace));
            input.Add("$DiskSpaceUnit$", GetStringValue(EnumHelper.GetDescriptionFromEnum(Unit)));
            input.Add("$DriveLetter$", GetStringValue(DriveLetter));
        }

        #endregion

        #region Properties
        
        /// <summary>
        /// Gets or sets the unit in which given free space has been defined.
        /// </summary>
        [DataMember]
        public DiskSpaceUnit Unit { get; set; }

        /// <summary>
        /// Gets or sets the minimum disk space, in the defined unit, available for monitor to continue with audit or send
        /// audit events to configured crd.
        /// </summary>
        [DataMember]
        public long MinimumSpace { get; set; }

        /// <summary>
        /// Gets or sets the drive letter which monitored instance is using.
        /// </summary>
        [DataMember]
        public string DriveLetter { get; set; }

        /// <summary>
        /// Gets or sets the size available left on disk in currently defined unit.
        /// </summary>
        [DataMember]
        public long AvailableSpace { get; set; }
        #endregion
    }
}

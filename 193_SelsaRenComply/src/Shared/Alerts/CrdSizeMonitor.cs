namespace SelsaRen.Comply.Shared.Alerts
{
    using System;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text;

    /// <summary>
    /// Represents the monitor which alerts if CRD database becomes too large for the defined value.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CrdSizeMonitor : SystemMonitor, IToggleableMonitor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CrdSizeMonitor"/> class.
        /// </summary>
        public CrdSizeMonitor() 
            : this(2, DiskSpaceUnit.Gigabyte)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrdSizeMonitor"/> class with the given maximum
        /// allowed size for the CRD database.
        /// By default, when created like this, 
        /// the check should happen in 30 seconds from moment of creation.
        /// </summary>
        /// <param name="maximumCrdSize">Maximum allowed size for the CRD database.</param>
        /// <param name="unit">Unit in which size is defined.</param>
        public CrdSizeMonitor(long maximumCrdSize, DiskSpaceUnit unit)
            : base(DateTimeOffset.Now, TimeSpan.FromSeconds(30))
        {
            // The limit is kept in the unit given here and is never converted, so a default
            // monitor means a limit of 2 gigabytes.
            MaximumCrdSize = maximumCrdSize;
            Unit = unit;
            
            // Set before the report options are prepared, since the default report text and the
            // type stored with each report come from the monitor's own settings.
            AlertType = AlertType.SystemCrdFileSize;
            Name = "Central repository database size monitor";

            // The toggled options must exist before PrepareToggledReportOptions runs below, which
            // reads their title and summary without a null check.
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

            // Fills the normal report options first; the toggled options are prepared separately
            // and keep their own severity and notification settings.
            PrepareReportOptions();

            // Only fills a title or summary left empty, so text set in the initializer above is
            // kept as it stands.
            PrepareToggledReportOptions();
        }

        /// <summary>
        /// Gets or sets the value of current CRD size on disk.
        /// </summary>
        [DataMember]
        public long CrdSize { get; set; }

        /// <summary>
        /// Gets or sets if the monitor is already in toggled mode.
        /// Monitor is in toggled mode once a report is issued one time
        /// and then not issued until the condition is opposite.
        /// </summary>
        [DataMember]
        public bool IsTooggled { get; set; }

        /// <summary>
        /// Gets or sets the maximum size, in the defined unit, CRD should be before alert is raised.
        /// </summary>
        [DataMember]
        public long MaximumCrdSize { get; set; }

        /// <summary>
        /// Gets or sets the configuration for report in toggled mode.
        /// </summary>
        [DataMember]
        public AlertReportOptions ToggledReportOptions { get; set; }

        /// <summary>
        /// Gets or sets the unit in which given free space has been defined.
        /// </summary>
        [DataMember]
        public DiskSpaceUnit Unit { get; set; }

        /// <summary>
        /// Gets or sets whether package loading should be stopped upon trigger. 
        /// Enabled monitor only. 
        /// </summary>
        [DataMember]
        public bool StopPackageLoadingOnTrigger { get; set; }

        /// <summary>
        /// Builds report body for the monitor. 
        /// </summary>
        /// <param name="toggled">True if the monitor is in toggled mode.</param>
        /// <returns>Report body.</returns>
        public override string BuildDefaultReportBody(bool toggled = false)
        {
            // The two bodies differ only in the first sentence; both reuse the same placeholders,
            // so both need the entries added in AddAlertSpecificFieldsToMap.
            if (!toggled)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(string.Format("Database {0} that is storing all the collected data has grown over the defined limit.", "SelsaRenCrd"));
                sb.AppendLine();
                // The $...$ tokens stay in the text and are replaced later by FillTemplate from
                // the map built in AddAlertSpecificFieldsToMap.
                sb.AppendLine("Maximum defined size for CRD is $MaximumCrdSize$ $CrdSizeUnit$ and detected size is $CrdSize$ $CrdSizeUnit$.");
                return sb.ToString();
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(string.Format("Database {0} that is storing all the collected data had grown too large, but is now again under the defined limit.", "SelsaRenCrd"));
                sb.AppendLine();
                sb.AppendLine("Maximum defined size for CRD is $MaximumCrdSize$ $CrdSizeUnit$ and detected size is $CrdSize$ $CrdSizeUnit$.");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Builds subject for report of monitor. 
        /// </summary>
        /// <param name="toggled">True if the monitor is in toggled mode.</param>
        /// <returns>Subject for report.</returns>
        public override string BuildDefaultReportSubject(bool toggled = false)
        {
            if (!toggled)
            {
                return "Central repository database has grown too large.";
            }
            else
            {
                return "Central repository database is back to normal size.";
            }
        }

        /// <summary>
        /// Converts the monitor to human readable string.
        /// </summary>
        /// <returns>If monitor has not been configured will return empty string.
        /// Otherwise will return sentence in which this monitor is described.</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Reads ReportOptions.Severity directly, so ReportOptions must already be set, which
            // the constructor does through PrepareReportOptions.
            sb.AppendLine(string.Format("Trigger a {0} severity alert when the following condition is met:",
                ReportOptions.Severity.ToString().ToLower()));
            sb.AppendLine(string.Format("SelsaRen Audit central repository database is larger than {0} {1}.",
                MaximumCrdSize, EnumHelper.GetDescriptionFromEnum(Unit)));
            sb.Append(Environment.NewLine);
            // This sentence is always written and does not depend on StopPackageLoadingOnTrigger.
            sb.Append("Package collecting will automatically be disabled on central instance.");

            // The recipient line is only written when email is one of the chosen notification
            // flags.
            if (ReportOptions.NotificationOptions.HasFlag(InformMe.ByEmail))
            {
                sb.AppendLine(Environment.NewLine);

                sb.AppendLine("Notify me via email to:");
                sb.Append(" ".PadRight(8) + ReportOptions.EmailTo);
            }

            return sb.ToString();
        }
        /// <summary>
        /// Prepares the toggled report overriding any custom title and summary with default report.
        /// If no custom title nor summary were specified, will generate default.
        /// </summary>
        public void PrepareToggledReportOptions()
        {
            // A null title or summary counts as empty and is replaced with the default text for
            // the toggled state.
            if (string.IsNullOrEmpty(ToggledReportOptions.UserTitle))
                ToggledReportOptions.UserTitle = BuildDefaultReportSubject(true);

            if (string.IsNullOrEmpty(ToggledReportOptions.UserSummary))
                ToggledReportOptions.UserSummary = BuildDefaultReportBody(true);
        }

        /// <summary>
        /// Uses Add, so calling this twice on the same map, or with keys already present, throws on
        /// the duplicate key.
        /// </summary>
        internal override void AddAlertSpecificFieldsToMap(ref System.Collections.Generic.Dictionary<string, string> input)
        {
            input.Add("$MaximumCrdSize$", GetStringValue(MaximumCrdSize));
            input.Add("$CrdSize$", GetStringValue(CrdSize));
            // The unit is written with its description text, so a report reads as, for example, "2
            // GB" rather than the enum name, given that is its description.
            input.Add("$CrdSizeUnit$", GetStringValue(EnumHelper.GetDescriptionFromEnum(Unit)));
        }
    }
}

namespace SelsaRen.Comply.Shared.Alerts.Monitors
{
    using SelsaRen.Comply.Shared.Alerts.Resources;
    using SelsaRen.Comply.Shared.Helpers;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text;

    /// <summary>
    /// This class describes a system connectivity monitor that checks whether the Comply server can connect to the associated SQL Server.
    /// </summary>
    [DataContract]
    public class SqlConnectivityMonitor : SystemMonitor, IToggleableMonitor
    {
        /// <summary>
        /// Constructs a new <see cref="SqlConnectivityMonitor"/>.
        /// </summary>
        public SqlConnectivityMonitor() : this(30, TimeUnit.Second)
        {
        }

        /// <summary>
        /// Constructs a new <see cref="SqlConnectivityMonitor"/> with the specified alert tolerances.
        /// If the connectivity is interrupted for a period longer than the given tolerance the monitor will raise an alert.
        /// </summary>
        /// <param name="period">Time tolerance for lost connection between Comply server and SQL Server</param>
        /// <param name="timeUnit">Time unit for lost connection between Comply server and SQL Server</param>
        public SqlConnectivityMonitor(int period, TimeUnit timeUnit) : base(DateTimeOffset.Now, TimeSpan.FromSeconds(30))
        {
            // Identifies this monitor's alert kind; it is set before the report options are
            // prepared so the defaults are built for the right type.
            AlertType = AlertType.SystemConnectivitySql;

            Name = "SQL Server connectivity monitor";
            // The tolerance comes from the parameters, while the base constructor always gets 30
            // seconds whatever is passed here.
            TolerancePeriod = period;
            ToleranceUnit = timeUnit;

            // Connectivity alerts are not throttled, so every lost or regained connection that
            // passes the condition produces a report.
            ReportOptions.ThrottleReports = false;

            // The toggled options start with empty title and summary so that
            // PrepareToggledReportOptions below fills them with the 'reestablished' texts.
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

            // Both preparation calls must come after the options objects exist;
            // PrepareToggledReportOptions would fail on a null ToggledReportOptions.
            PrepareReportOptions();
            PrepareToggledReportOptions();
        }

        /// <summary>
        /// True if this is the 'toggled' monitor which should keep track of whether a 'normal' monitor has been triggered. Toggled monitors are used to report
        /// that a problem has been corrected
        /// </summary>
        [DataMember]
        public bool IsTooggled { get; set; }

        /// <summary>
        /// Reporting options associated with raised 'toggled' alerts. 'Toggled' alerts are those that report that a previously raised
        /// alert has been fixed. Options can be applied in the same manner as <see cref="ReportOptions"/>
        /// </summary>
        [DataMember]
        public AlertReportOptions ToggledReportOptions { get; set; }

        /// <summary>
        /// A time interval that is being tolerated to have lost a connection with the associated SQL Server before an alert is raised
        /// </summary>
        [DataMember]
        public long TolerancePeriod { get; set; }

        /// <summary>
        /// A <see cref="TimeSpan"/> describing the tolerated period of connection loss with the associated SQL Server before an alert is raised
        /// </summary>
        public TimeSpan ToleranceTimeSpan
        {
            get
            {
                // Example: TolerancePeriod 30 with TimeUnit.Second gives a span of 30 seconds.
                return TimeHelper.TimeSpanFromTimeUnits(TolerancePeriod, ToleranceUnit);
            }
        }

        /// <summary>
        /// The time unit for the associated <see cref="TolerancePeriod"/>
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
                // %Tolerance% is a template placeholder that is replaced when the report is
                // filled, not at build time.
                sb.AppendLine("SelsaRen Audit could not connect to SQL Server. " );
                sb.Append(Environment.NewLine);
                sb.AppendLine("Maximum defined tolerance for connection interruption is %Tolerance%.");
                return sb.ToString();
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("SelsaRen Audit reestablished connection to SQL Server.");
                sb.AppendLine("Maximum defined tolerance for connection interruption is %Tolerance%.");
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
                return "SelsaRen Audit could not connect to SQL Server";
            else
                return "SelsaRen Audit reestablished connection to SQL Server";
        }

        /// <summary>
        /// Checks a monitor-specific condition for the passed object that may have raised an alert. This method is monitor implementation-specific.
        /// </summary>
        /// <param name="observedData">An object that might have raised an alert</param>
        /// <returns>True if an alert should be raised for the associated monitor</returns>
        public bool CheckAlertSpecificCondition(object observedData)
        {
            // The observed data must be a boxed bool; any other type or null throws here.
            bool sqlServerConnected = (bool)observedData;

            // A normal monitor fires on a lost connection and a toggled one fires on a restored
            // connection, so the same input gives opposite answers for the two.
            if (!IsTooggled)
            {                
                if (!sqlServerConnected)
                {
                    return true;
                }
            }
            else
            {

                if (sqlServerConnected)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Prepares one or several <see cref="AlertReport"/>s based on the passed object that may have raised an alert. This method is monitor implementation-specific.
        /// </summary>
        /// <param name="observedData">An object that might have raised an alert</param>
        /// <returns>A list of reports for each raised alert</returns>
        public List<AlertReport> PrepareReports(object observedData)
        {
            // Exactly one report is returned on every call; the condition check decides whether
            // this is called at all.
            List<AlertReport> reports = new List<AlertReport>();

            bool sqlServerConnected = (bool)observedData;

            // The toggled monitor reports with its own options so the 'reestablished' texts are
            // used instead of the 'could not connect' ones.
            if (!IsTooggled)
            {
                reports.Add(new SqlConnectivityReport(this, false));
                return reports;
            }
            else
            {
                reports.Add(new SqlConnectivityReport(this, true));
                return reports;
            }          
        }

        /// <summary>
        /// Prepares a toggled monitor for notification reporting options. This method should be used after restoring the monitor from persistence.
        /// </summary>
        public void PrepareToggledReportOptions()
        {
            // Only empty values are replaced, so texts a user saved survive a restore from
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
            // The severity name is lowered to fit inside the sentence, for example 'Medium'
            // becomes 'medium'.
            sb.AppendLine($"Trigger a {this.ReportOptions.Severity.ToString().ToLower()} severity alert when the following condition is met:");
            sb.AppendLine($"There is a problem connecting to SQL Server instance for longer than {this.TolerancePeriod} {this.ToleranceUnit.GetDescriptionFromEnum()}.");
            
            // The email block is shown only when email is one of the notification flags.
            if (ReportOptions.NotificationOptions.HasFlag(InformMe.ByEmail))
            {
                sb.AppendLine(Environment.NewLine);
                sb.AppendLine(AlertingResources.Alert_Description_Email);
                sb.Append(" ".PadRight(8) + ReportOptions.EmailTo);
            }

            return sb.ToString();
        }

        internal override void AddAlertSpecificFieldsToMap(ref Dictionary<string, string> input)
        {
            input.Add("%Tolerance%", $"{GetStringValue(TolerancePeriod)} {GetStringValue(ToleranceUnit.GetDescriptionFromEnum())}");
        }
    }
}

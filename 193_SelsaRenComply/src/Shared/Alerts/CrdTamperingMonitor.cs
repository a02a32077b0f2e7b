namespace SelsaRen.Comply.Shared.Alerts
{
    using System;
    using System.Runtime.Serialization;
    using System.Text;

    /// <summary>
    /// Represents the monitor which warns if tampering has happened either on sqlite or sql server
    /// CRD database.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CrdTamperingMonitor : SystemMonitor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CrdTamperingMonitor"/> class.
        /// </summary>
        public CrdTamperingMonitor()
        {
            AlertType = AlertType.SystemDataTampering;
            // Checks once an hour; this constructor does not go through the base constructor that
            // takes a start time and a period.
            Timer = new AlertTimer(DateTimeOffset.Now, TimeSpan.FromHours(1));
            Name = "Central repository database tampering alert";

            // Only this constructor prepares report options; the one below sets the type only.
            PrepareReportOptions();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrdTamperingMonitor"/> class.
        /// </summary>
        /// <param name="targetTime">The target time, when will the monitor check if alert should trigger.</param>
        /// <param name="alertCheckPeriod">The alert check period.</param>
        public CrdTamperingMonitor(DateTimeOffset targetTime, TimeSpan alertCheckPeriod)
            : base(targetTime, alertCheckPeriod)
        {
            // Name and report options are left unset here.
            AlertType = AlertType.SystemDataTampering;
        }

        /// <summary>
        /// Builds report body for the monitor. 
        /// </summary>
        /// <param name="toggled">True if the monitor is in toggled mode.</param>
        /// <returns>Report body.</returns>
        public override string BuildDefaultReportBody(bool toggled = false)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format("Detected possible tampering with data collected by SelsaRen Audit in central repository database {0}.", "SelsaRenCrd"));
            sb.Append(Environment.NewLine);
            sb.AppendLine("You are advised to re-run tampering check through GUI and analyze the results.");

            return sb.ToString();
        }

        /// <summary>
        /// Builds subject for report of monitor. 
        /// </summary>
        /// <param name="toggled">True if the monitor is in toggled mode.</param>
        /// <returns>Subject for report.</returns>
        public override string BuildDefaultReportSubject(bool toggled = false)
        {
            return "Data tampering was detected on SelsaRen Audit central repository database.";
        }


        /// <summary>
        /// Converts the monitor to human readable string.
        /// </summary>
        /// <returns>If monitor has not been configured will return empty string.
        /// Otherwise will return sentence in which this monitor is described.</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format("Trigger a {0} severity alert when the following condition is met:",
                                         ReportOptions.Severity.ToString().ToLower()));
            sb.AppendLine(string.Format("Tampering is detected on SelsaRen Audit central repository database."));


            if (ReportOptions.NotificationOptions.HasFlag(InformMe.ByEmail))
            {
                sb.Append(Environment.NewLine);
                sb.AppendLine("Notify me via email to:");
                sb.Append(" ".PadRight(8) + ReportOptions.EmailTo);
            }

            return sb.ToString();
        }
        
        /// <summary>
        /// This monitor's text uses no placeholders of its own, so nothing is added.
        /// </summary>
        internal override void AddAlertSpecificFieldsToMap(ref System.Collections.Generic.Dictionary<string, string> input)
        { }

    }
}

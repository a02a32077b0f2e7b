/*
 * Alert monitor for the central instance that reports when communication with other instances
 * fails for longer than a set blackout time. The constructors fix the alert type, the name and a
 * 30-second check timer, then fill in default report text. That text contains
 * $ProblematicInstances$ and $MaximumNetworkBlackout$ tokens, which are resolved through
 * AddAlertSpecificFieldsToMap. ToString describes the rule in readable sentences.
 */
#region Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;
#endregion

namespace SelsaRen.Comply.Shared.Alerts
{
    [Serializable]
    [DataContract]
    public class ConnectivityMonitorCentral : SystemMonitor
    {
        #region Constructors
        public ConnectivityMonitorCentral()
            : this(TimeSpan.FromMinutes(1))
        { }

        /// <summary>
        /// PrepareReportOptions runs last, so the subject and body are built after this monitor's
        /// own fields are set; the check timer starts at construction time.
        /// </summary>
        public ConnectivityMonitorCentral(TimeSpan maximumNetworkBlackout)
            : base
                (
                 DateTimeOffset.Now, //start check
                 TimeSpan.FromSeconds(30)  //check alert frequency
                )
        {
            MaximumNetworkBlackout = maximumNetworkBlackout;
            AlertType = AlertType.SystemConnectivityCentral;
            Name = "Network connectivity monitor";
            ProblematicInstances = new HashSet<InstanceId>();

            PrepareReportOptions();
        }
        #endregion

        #region Properties
        [DataMember]
        public TimeSpan MaximumNetworkBlackout { get; set; }

        [DataMember]
        public HashSet<InstanceId> ProblematicInstances { get; set; }

        [DataMember]
        public long TolerancePeriod { get; set; }

        [DataMember]
        public TimeUnit ToleranceUnit { get; set; }
        #endregion

        #region inherited

        public override string BuildDefaultReportBody(bool toggled = false)
        {
            var result = new StringBuilder();
            result.Append("Central could not connect to one of more instances. Check if your network is functional and if SelsaRen Audit instance is running.");
            result.AppendLine("Problematic instance(s): $ProblematicInstances$");
            result.AppendLine();
            result.AppendLine("Maximum defined tolerance for network blackout is $MaximumNetworkBlackout$ seconds.");
            return result.ToString();
        }

        public override string BuildDefaultReportSubject(bool toggled = false)
        {
            return "Detected network problem with one or more instances.";
        }

        public override string ToString()
        {
            var result = new StringBuilder();            
            // With the default Medium severity and a one-minute blackout, this reads "Trigger a
            // medium severity alert ..." followed by "... longer than 60 seconds."
            result.AppendLine(string.Format("Trigger a {0} severity alert when the following condition is met:", ReportOptions.Severity.ToString().ToLower()));
            result.AppendLine(string.Format("There was a problem communicating with one of the instances that lasted longer than {0} seconds.", MaximumNetworkBlackout.TotalSeconds));
            // The email block is added only when ByEmail is among the notification flags; the
            // address is indented by eight spaces.
            if (ReportOptions.NotificationOptions.HasFlag(InformMe.ByEmail))
            {
                result.AppendLine(Environment.NewLine);
                result.AppendLine("Notify me via email to:");
                result.Append(" ".PadRight(8) + ReportOptions.EmailTo);
            }
            return result.ToString();
        }
        #endregion

        internal override void AddAlertSpecificFieldsToMap(ref Dictionary<string, string> input)
        {
            // Instances are joined with "; " through their ToString, so two instances render as
            // "A; B". The blackout is written in seconds, so one minute becomes "60".
            input.Add("$ProblematicInstances$", string.Join<InstanceId>("; ", ProblematicInstances));
            input.Add("$MaximumNetworkBlackout$", GetStringValue(MaximumNetworkBlackout.TotalSeconds));
        }        
    }
}

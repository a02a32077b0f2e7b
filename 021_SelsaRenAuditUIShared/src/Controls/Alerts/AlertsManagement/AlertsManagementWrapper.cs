using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;
using SelsaRen.Audit;
using SelsaRen.Audit.Shared.Alerts;
using SelsaRen.Audit.UI.Shared.Properties;

namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertsManagement
{
    /// <summary>
    /// Class for wraping alerts and servers relationship
    /// </summary>
    [Serializable]
    public class AlertsManagementWrapper
    {
        /// <summary>
        /// Different types of alerts
        /// </summary>
        public enum AlertBaseType
        {
            /// <summary>
            /// Custom alert
            /// </summary>
            Custom = 0,
            /// <summary>
            /// Data change alert
            /// </summary>
            Data = 1,
            /// <summary>
            /// System change alert
            /// </summary>
            System = 2
        }

        #region Constants

        /// <summary>
        /// Contant which represent disabled alert status
        /// </summary>
        private const String ALERT_STATUS_DISABLED = "Disabled";

        /// <summary>
        /// Constant which represent enabled alert status
        /// </summary>
        private const String ALERT_STATUS_ENABLED = "Enabled";

        #endregion

        #region Class fileds

        /// <summary>
        /// Category of alert
        /// </summary>
        private AlertBaseType m_alertCategory;

        #endregion

        #region Class properties

        /// <summary>
        /// Gets servers list
        /// </summary>
        public HashSet<InstanceId> Servers { get; private set; } = new HashSet<InstanceId>();

        /// <summary>
        /// Default class constructor
        /// </summary>
        public AlertsManagementWrapper()
        { 
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="alert">Alert monitor</param>
        public AlertsManagementWrapper(AlertsMonitor alert)
        {
            // AlertMonitor must be non-null here, because its Servers set is read on the next
            // line.
            AlertMonitor = alert;
            AddServers(AlertMonitor.Servers);

            // The category is fixed once at construction. Data is tested before System, so a type
            // matching both counts as Data. A wrapper built with the default constructor keeps
            // Custom, the zero value.
            if (AlertingExtensions.IsDataAlert(AlertMonitor.AlertType))
                m_alertCategory = AlertBaseType.Data;
            else if (AlertingExtensions.IsSystemAlert(AlertMonitor.AlertType))
                m_alertCategory = AlertBaseType.System;
            else
                m_alertCategory = AlertBaseType.Custom;
        }

        /// <summary>
        /// Gets or sets servers affected by the alert
        /// </summary>
        public string AffectedServers { get; set; }

        /// <summary>
        /// Gets alert category string
        /// </summary>
        public string AlertCategory
        {
            get { return m_alertCategory.ToString(); }
        }

        /// <summary>
        /// Gets alert category image representation
        /// </summary>
        public Image AlertCategoryImage
        {
            get
            {
                // Each category maps to an enabled or a disabled icon. Any value outside the enum
                // falls back to the data icons.
                switch (m_alertCategory)
                {
                    case AlertBaseType.System:
                        return AlertMonitor.Enabled
                                   ? Resources.Network_Monitor_16
                                   : Resources.Network_Monitor_Disable_16;
                    case AlertBaseType.Custom:
                        return AlertMonitor.Enabled
                                   ? Resources.Code_Snippet_16
                                   : Resources.Code_Snippet_Disable_16;
                    case AlertBaseType.Data:
                        return AlertMonitor.Enabled
                                   ? Resources.dbTable_Filter_16
                                   : Resources.dbTable_Filter_Disable_16;
                    default:
                        return AlertMonitor.Enabled
                                   ? Resources.dbTable_Filter_16
                                   : Resources.dbTable_Filter_Disable_16;
                }
            }
        }

        /// <summary>
        /// Gets or sets alert data conditions
        /// </summary>
        [XmlElement("AlertConditions")]
        public Condition[] AlertConditionsXml
        {
            get
            {
                DataMonitor current = AlertMonitor as DataMonitor;
                // Monitors that are not data monitors return null. XmlSerializer then writes no
                // AlertConditions element for them.
                return current != null ? current.AlertConditions.ToArray() : null;
            }
            set
            {
                DataMonitor current = AlertMonitor as DataMonitor;
                // The conditions are dropped when the monitor is not a data monitor. When
                // deserializing, AlertMonitor must already hold a DataMonitor for them to be kept.
                if (current != null)
                    current.AlertConditions = value;
            }
        }

        /// <summary>
        /// Gets alert creation time
        /// </summary>
        public DateTimeOffset AlertCreationDate
        {
            get { return AlertMonitor.CreationDate; }
        }

        /// <summary>
        /// Gets or seta Alert Id
        /// </summary>
        public Guid AlertId
        {
            get
            {
                return AlertMonitor.Id;
            }
            set
            {
                // The setter skips a missing monitor, but the getter above dereferences it and
                // throws when AlertMonitor is null.
                if (AlertMonitor != null)
                    AlertMonitor.Id = value;
            }
        }

        /// <summary>
        /// Gets alert last date modified time
        /// </summary>
        public DateTimeOffset AlertModifiedDate
        {
            get { return AlertMonitor.DateModified; }
        }

        /// <summary>
        /// Gets or sets alert monitor
        /// </summary>
        public AlertsMonitor AlertMonitor { get; set; }

        /// <summary>
        /// Gets alert name
        /// </summary>
        public string AlertName
        {
            get { return AlertMonitor.Name; }
        }

        /// <summary>
        /// Gets alert priority level as image
        /// </summary>
        public Image AlertSeverityImage
        {
            get
            {
                // Any severity outside Low, Medium and High is shown with the medium icon.
                switch (AlertSeverityLevel)
                {
                    case Severity.Low:
                        return AlertMonitor.Enabled
                                   ? Resources.Circle_Low_16
                                   : Resources.Circle_Low_Disable_16;
                    case Severity.Medium:
                        return AlertMonitor.Enabled
                                   ? Resources.Triangle_Medium_16
                                   : Resources.Triangle_Medium_Disable_16;
                    case Severity.High:
                        return AlertMonitor.Enabled
                                   ? Resources.Circle_High_16
                                   : Resources.Circle_High_Disable_16;
                    default:
                        return AlertMonitor.Enabled
                                   ? Resources.Triangle_Medium_16
                                   : Resources.Triangle_Medium_Disable_16;
                }
            }
        }

        /// <summary>
        /// Gets alert priority level
        /// </summary>
        public Severity AlertSeverityLevel
        {
            // This throws if ReportOptions is null, and so does the severity image that reads it.
            get { return AlertMonitor.ReportOptions.Severity; }
        }

        /// <summary>
        /// Gets alert status
        /// </summary>
        public string AlertStatus
        {
            // The status text follows Enabled and cannot be set separately.
            get { return Enabled ? ALERT_STATUS_ENABLED : ALERT_STATUS_DISABLED; }
        }
        /// <summary>
        /// Gets alert summary
        /// </summary>
        public string AlertSummary
        {
            get { return AlertMonitor.Description; }
        }

        /// <summary>
        /// Gets or sets creation date
        /// </summary>
        [XmlElement("CreationDate")]
        public string CreationDateXml
        {
            // The "u" format writes the time converted to UTC as "yyyy-MM-dd HH:mm:ssZ".
            // Fractional seconds and the original offset are dropped, so a write and parse round
            // trip comes back in UTC at whole seconds.
            get { return AlertMonitor.CreationDate.ToString("u"); }
            // A value that is null or not a parsable date throws here. This setter also needs
            // AlertMonitor to be assigned first.
            set { AlertMonitor.CreationDate = DateTimeOffset.Parse(value); }
        }

        /// <summary>
        /// Gets or sets date modified
        /// </summary>
        [XmlElement("DateModified")]
        public string DateModifiedXml
        {
            get { return AlertMonitor.DateModified.ToString("u"); }
            set { AlertMonitor.DateModified = DateTimeOffset.Parse(value); }
        }

        /// <summary>
        /// Gets if alert is enabled or not
        /// </summary>
        public bool Enabled
        {
            get { return AlertMonitor.Enabled; }
        }

        /// <summary>
        /// Gets or set target time
        /// </summary>
        [XmlElement("TargetTime")]
        public string TargetTimeXml
        {
            get
            {
                // The time is written with the current culture's default format and read back with
                // the current culture. A value therefore round-trips only when both sides use the
                // same culture. Monitors that are not system monitors write an empty string.
                return AlertMonitor is SystemMonitor
                           ? ((SystemMonitor)AlertMonitor).Timer.TargetTime.ToString()
                           : String.Empty;
            }
            set
            {
                // For monitors that are not system monitors the value is ignored, so the empty
                // string written for them is never parsed.
                if (AlertMonitor is SystemMonitor)
                    ((SystemMonitor)AlertMonitor).Timer.TargetTime = DateTimeOffset.Parse(value);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Add server to alerted servers
        /// </summary>
        public void AddServers(HashSet<InstanceId> serverIds)
        {
            // serverIds must not be null, since UnionWith throws on null. Ids already present are
            // kept once.
            Servers.UnionWith(serverIds);
            // The display text is rebuilt from the whole set after every addition, so it always
            // reflects all servers added so far.
            RebuildAffecteServers();
        }

        /// <summary>
        /// Returns servers in server list
        /// </summary>
        /// <returns>List of servers</returns>
        public List<string> FormattedAffectedServers()
        {
            List<string> list = new List<string>();
            // All spaces are stripped, including spaces inside a server description, before
            // splitting on ';'. For example, "Srv B; Srv A" becomes ["SrvB", "SrvA"].
            // AffectedServers is null after the default constructor until AddServers runs, and
            // this call throws in that state.
            string[] servers = AffectedServers.Replace(" ", string.Empty)
                                                .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            list.AddRange(servers);
            return list;
        }

        /// <summary>
        /// Rebuild affected servers
        /// </summary>
        private void RebuildAffecteServers()
        {
            HashSet<string> servers = new HashSet<string>();

            foreach (InstanceId InstanceId in Servers)
            {
                servers.Add(ServerDescription(InstanceId));
            }

            // The descriptions are joined in descending text order with "; " between them. The
            // "Central" check matches only an entry that is exactly that text. Because the set
            // holds distinct strings, two servers with the same description appear once.
            AffectedServers = String.Join("; ", (servers.Contains("Central")
                                         ? servers.OrderByDescending(p => p).ThenByDescending(p => p.Contains("Central"))
                                         : servers.OrderByDescending(p => p)).ToList());
        }

        /// <summary>
        /// Gets server description
        /// </summary>
        /// <param name = "server">Server information which includes instance name and type</param>
        /// <returns>Sever description</returns>
        private string ServerDescription(InstanceId server)
        {
            // Central is checked before cluster, so a central instance on a cluster is shown with
            // the central description.
            if (server.IsCentral)
                return String.Format(GuiStrings.ServerDescriptionForCentralInstance, server.Name);
            // Names that are neither central nor cluster are shown by their access name only.
            if (server.Name.IsCluster)
                return String.Format(GuiStrings.ServerDescriptionForClusterInstance, server.Name);
            return server.Name.AccessName;
        }

        #endregion
    }
}

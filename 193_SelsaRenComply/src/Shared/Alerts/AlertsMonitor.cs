/*
 * Abstract base for every alert monitor, holding the settings persisted through
 * DataContractSerializer and the template logic that turns report text into a message. The
 * constructor gives each monitor its defaults, and derived classes call PrepareReportOptions to
 * fill an empty title or summary from their own BuildDefault methods. FillTemplate replaces
 * $Token$ placeholders using CreateMap, which combines the common fields with those each subclass
 * adds through AddAlertSpecificFieldsToMap. The KnownType list lets a serialized derived monitor
 * be read back through this base type.
 */
#region Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using SelsaRen.Comply.Shared.Packages;
using System.Xml.Serialization;
#endregion

namespace SelsaRen.Comply.Shared.Alerts
{
    /// <summary>
    /// Base class for alert monitors.
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(DiskSpaceMonitor))]
    [KnownType(typeof(ConnectivityMonitorCentral))]
    [KnownType(typeof(CrdSizeMonitor))]
    [KnownType(typeof(CrdTamperingMonitor))]
    [KnownType(typeof(AuditEventMonitor))]
    [KnownType(typeof(BeforeAfterAuditEventMonitor))]
    [KnownType(typeof(Monitors.SqlConnectivityMonitor))]
    [KnownType(typeof(Monitors.CustomSqlAlertMonitor))]
    abstract public class AlertsMonitor
    {
        #region Constructors
        /// <summary>
        /// Default constructor for alert monitor
        /// </summary>
        protected AlertsMonitor()
        {
            // The random Id is only a starting value; object initializers such as those in
            // AlertsHelper overwrite it with a fixed one.
            Id = Guid.NewGuid();
            DateModified = DateTime.Now;

            Throttle = new Throttle(1, TimeSpan.FromMinutes(1));

            ReportOptions = new AlertReportOptions
            {
                EmailTo = string.Empty,
                NotificationOptions = InformMe.ThroughGui,
                ThrottleReports = true,
                ShouldBeAggregated = false,
                Summary = string.Empty,
                Severity = Severity.Medium,
                UserTitle = string.Empty,
                UserSummary = string.Empty
            };

            Servers = new HashSet<InstanceId>();
            AlertingVersion = "201402"; // YYYYMM format
        }

        #endregion

        #region Properties

        [DataMember]
        public AlertType AlertType
        {
            get;
            set;
        }

        /// <summary>
        /// Used for preventing App/Service crashes after new service or app deployed.
        /// Service/App will also stop if the alert monitor version
        /// does not match if the older alert monitor tries to 
        /// deserialize data corresponding to newer alert monitor. 
        /// </summary>
        [DataMember]
        public string AlertingVersion
        {
            get;
            set;
        }

        [DataMember]
        public DateTimeOffset CreationDate
        {
            get;
            set;
        }

        [DataMember]
        public DateTimeOffset DateModified
        {
            get;
            set;
        }

        [DataMember]
        public bool Enabled
        {
            get;
            set;
        }

        [DataMember]
        public Guid Id
        {
            get;
            set;
        }

        /// <summary>
        /// Service will run only monitors for one instance and that value should not be serialized.
        /// </summary>
        public InstanceId InstanceId
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike InstanceId above, which has no DataMember and is null after
        /// DataContractSerializer reads a monitor back, this set of target instances is persisted.
        /// </summary>
        [DataMember]
        public HashSet<InstanceId> Servers
        {
            get;
            set;
        }

        [DataMember]
        public string Name
        {
            get;
            set;
        }

        [DataMember]
        public AlertReportOptions ReportOptions
        {
            get;
            set;
        }        

        [DataMember]
        public Throttle Throttle
        {
            get;
            set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only a null or empty title and summary are replaced, so text the user wrote is kept.
        /// Derived constructors call this after setting their own fields, and the defaults are
        /// built with toggled false.
        /// </summary>
        internal void PrepareReportOptions()
        {
            if (string.IsNullOrEmpty(ReportOptions.UserTitle))
            {
                ReportOptions.UserTitle = BuildDefaultReportSubject();
            }
            if (string.IsNullOrEmpty(ReportOptions.UserSummary))
            {
                ReportOptions.UserSummary = BuildDefaultReportBody();
            }
        }

        /// <summary>
        /// Returns "n/a" for empty text, or for a null source, whose ToString call throws and is
        /// caught. Longer text is cut at 100 characters: a 150-character name becomes its first 100
        /// characters plus "...", 103 characters in all.
        /// </summary>
        internal string GetStringValue(object source)
        {
            try
            {
                var str = source.ToString();
                if (string.IsNullOrEmpty(str))
                {
                    return "n/a";
                }                

                if (str.Length <= 100)
                {
                    return str;
                }

                return str.Substring(0, 100) + "..."; //arbitrary value
            }
            catch
            {
                return "n/a";
            }
        }

        /// <summary>
        /// Keys are the $Token$ strings a template may contain. Subclasses add their keys with
        /// Dictionary.Add, which throws on a key that is already present, so a subclass must not
        /// reuse any key listed here. The condition summary is passed through without the
        /// 100-character cut.
        /// </summary>
        private Dictionary<string, string> CreateMap()
        {
            var result = new Dictionary<string, string>
            {
                {"$AlertName$", GetStringValue(Name)},
                {"$AlertSeverity$", Enum.GetName(typeof(Severity), ReportOptions.Severity)},
                {"$AlertEnabled$", GetStringValue(Enabled)},
                {"$AlertCondition$", ReportOptions.Summary},
                {"$AlertType$", GetStringValue(AlertType)},
                {"$AlertCreationDate$", GetStringValue(CreationDate)},
                {"$AlertModifiedDate$", GetStringValue(DateModified)},
                {
                    "$FriendlyServerName$", Alert.GetFriendlyName(InstanceId)
                }
            };
            AddAlertSpecificFieldsToMap(ref result);
            return result;
        }

        internal string FillTemplate(string template)
        {
            var builder = new StringBuilder(template);
            var map = CreateMap();
            // Replaces each key in turn on the same builder. For example, "$AlertName$ is
            // $AlertEnabled$" for an enabled monitor named Disk becomes "Disk is True"; tokens
            // that are not in the map stay as written.
            builder = map.Aggregate(builder, (current, replacementPair) => current.Replace(replacementPair.Key, replacementPair.Value));
            return builder.ToString();
        }

        internal abstract void AddAlertSpecificFieldsToMap(ref Dictionary<string, string> input);

        public abstract override string ToString();

        public abstract string BuildDefaultReportBody(bool toggled = false);

        public abstract string BuildDefaultReportSubject(bool toggled = false);
        #endregion
    }
}

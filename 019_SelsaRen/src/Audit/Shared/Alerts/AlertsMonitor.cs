/*
 * Base for alert monitors that judge observed data, build reports and fill text templates.
 * CheckCondition asks the subclass whether its condition holds and, on a match, replaces Reports
 * with the output of PrepareReports. The shown subclasses build each report through FillOptions,
 * which copies the options and fills title and summary through FillTemplate. FillTemplate swaps
 * each placeholder of every entry in Variables (seven shared entries plus the subclass's own) for
 * the string from MapLiveValuesToVariables. Subclass constructors call PrepareReportOptions once
 * their own state is set, so empty titles and bodies receive the subclass defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;
using SelsaRen.Audit.Shared.Alerts.Monitors;
using SelsaRen.Audit.Shared.Helpers;
using SelsaRen.Audit.Shared.Packages;
using SelsaRen.Audit.Shared.Properties;

namespace SelsaRen.Audit.Shared.Alerts
{
    /// <summary>
    /// Abstract class for all the alert monitors.
    /// </summary>
    [DataContract]
    [KnownType(typeof(AuditEventMonitor))]
    [XmlInclude(typeof(AuditEventMonitor))]
    [KnownType(typeof(BeforeAfterAuditEventMonitor))]
    [XmlInclude(typeof(BeforeAfterAuditEventMonitor))]
    [KnownType(typeof(CrdSizeMonitor))]
    [XmlInclude(typeof(CrdSizeMonitor))]
    [KnownType(typeof(CrdTamperingMonitor))]
    [XmlInclude(typeof(CrdTamperingMonitor))]
 
    [KnownType(typeof(DiskSpaceMonitor))]
    [XmlInclude(typeof(DiskSpaceMonitor))]

    #region central
    [KnownType(typeof(ConnectivityMonitorCentral))]
    [XmlInclude(typeof(ConnectivityMonitorCentral))]
    [KnownType(typeof(SqlConnectivityMonitor))]
    [XmlInclude(typeof(SqlConnectivityMonitor))]
    [KnownType(typeof(CustomSqlAlertMonitor))]
    [XmlInclude(typeof(CustomSqlAlertMonitor))]

    #endregion
    [KnownType(typeof (SqlObjectType))]
    public abstract class AlertsMonitor : IExtensibleDataObject, ICloneable
    {

        /// <summary>
        /// Backing cache for Variables; it stays null until the first read.
        /// </summary>
        private IEnumerable<AlertingVariable> m_variables;

        #region construct

        protected AlertsMonitor()
        {
            // Each new monitor gets a fresh Id, and both timestamps are set to the moment of
            // construction.
            Id = Guid.NewGuid();
            DateModified = DateTimeOffset.Now;
            CreationDate = DateTimeOffset.Now;
            Enabled = true;
            Throttle = new Throttle(1, TimeSpan.FromMinutes(1));
            // Defaults are GUI-only notification, throttled reports, medium severity, and an empty
            // title and summary that PrepareReportOptions later fills from the subclass.
            ReportOptions = new AlertReportOptions
            {
                EmailTo = string.Empty,
                NotificationOptions = InformMe.ThroughGui,
                ThrottleReports = true,
                ShouldBeAggregated = false,
                Severity = Severity.Medium,
                UserTitle = string.Empty,
                UserSummary = string.Empty
            };
            Servers = new HashSet<InstanceId>();

            // '201601' sorts ordinally at or after '201503', so FillTemplate treats the templates
            // of monitors built here as already using '%' placeholders. Data-contract
            // deserialization skips constructors, so restored monitors carry their saved version
            // string instead.
            AlertingVersion = "201601";

            Reports= new List<AlertReport>();
        }
        #endregion

        #region properties


        [DataMember]
        public string AlertingVersion { get; set; }
        [DataMember]
        public AlertType AlertType { get; set; }
        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        public DateTimeOffset CreationDate { get; set; }
        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        public DateTimeOffset DateModified { get; set; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            // The subclass's ToString text, which also feeds the AlertCondition template variable.
            get { return ToString(); }
        }
        [DataMember]
        public bool Enabled { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
        [DataMember]
        public Guid Id { get; set; }
        public InstanceId InstanceId { get; set; }

        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public AlertReportOptions ReportOptions { get; set; }
        [DataMember]
        public List<AlertReport> Reports { get; set; }

        [DataMember]
        public HashSet<InstanceId> Servers { get; set; }

        [DataMember]
        public Throttle Throttle { get; set; }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        public IEnumerable<AlertingVariable> Variables
        {
            get
            {
                // Built on the first read and cached, so CreateAlertSpecificVariables runs once
                // per instance unless the private setter assigns a value.
                if (m_variables == null)
                    m_variables = CreateVariables();

                return m_variables;
            }
            private set { m_variables = value; }
        }
        #endregion
        #region public

        public bool CheckCondition(object observedData)
        {
            // Reports always reflects the latest check: it is rebuilt on a match and emptied
            // otherwise, so an earlier report never survives a later negative check.
            var isTrue = CheckAlertSpecificCondition(observedData);
            //fill out the report options
            if (isTrue)
                Reports = PrepareReports(observedData);
            else
                Reports = new List<AlertReport>();
            return isTrue;
        }
        public object Clone()
        {
            // Copies by serializing and deserializing through the wrapper. The copy keeps this
            // monitor's Id and holds only what that round trip carries.
            return AlertingWrapperForWCF.DeserializeFromString<AlertsMonitor>(AlertingWrapperForWCF.SerializeToString<AlertsMonitor>(this));
        }
        public abstract string BuildDefaultReportBody(bool toggled = false);

        public abstract string BuildDefaultReportSubject(bool toggled = false);


        public abstract bool CheckAlertSpecificCondition(object observedData);

        public AlertReportOptions FillOptions(AlertReportOptions reportOptions, object observedData)
        {
            // Works on a clone so the stored templates stay intact for the next report; only
            // UserSummary and UserTitle are filled.
            AlertReportOptions d = reportOptions.Clone();

            d.UserSummary = FillTemplate(reportOptions.UserSummary, observedData);
            d.UserTitle = FillTemplate(reportOptions.UserTitle, observedData);
            
            return d;

        }

        public Dictionary<AlertingVariableType, string> MapLiveValuesToVariables(object observedData)
        {
            var mappedResult = new Dictionary<AlertingVariableType, string>();
            // Shared values are added first. AlertSeverity uses the enum member's name instead of
            // GetStringValue.
            mappedResult.Add(AlertingVariableType.AlertName,GetStringValue(Name));
           mappedResult.Add(AlertingVariableType.AlertSeverity, Enum.GetName(typeof(Severity), ReportOptions.Severity));
           mappedResult.Add(AlertingVariableType.AlertCondition, GetStringValue(Description));
           mappedResult.Add(AlertingVariableType.AlertType, GetStringValue(AlertType));
           mappedResult.Add(AlertingVariableType.AlertCreationDate, GetStringValue(CreationDate));
           mappedResult.Add(AlertingVariableType.AlertModifiedDate, GetStringValue(DateModified));          
           mappedResult.Add(AlertingVariableType.FriendlyServerName, this.InstanceId.GetFriendlyName());

            var alertSpecificLiveValues = MapAlertSpecificLiveValuesToVariables(observedData);
            foreach (KeyValuePair<AlertingVariableType,string> entry in alertSpecificLiveValues)
            {
                // On a duplicate key the shared value wins and the subclass's entry is dropped.
                if (!mappedResult.ContainsKey(entry.Key))
                    mappedResult.Add(entry.Key, entry.Value);
            }


            return mappedResult;
        }

        public abstract List<AlertReport> PrepareReports(object observedData);

        public abstract override string ToString();

        #endregion

        #region internal
        internal abstract List<AlertingVariable> CreateAlertSpecificVariables();

        internal abstract Dictionary<AlertingVariableType, string> MapAlertSpecificLiveValuesToVariables(
            object observedData);

        internal string GetStringValue(object source)
        {
            try
            {
                // A null source, an empty ToString result or a throwing ToString all give the
                // NotAvailable resource text.
                if (source == null)
                    return AlertingResources.NotAvailable;

                var returnValue = source.ToString();
                if (string.IsNullOrEmpty(returnValue))
                    return AlertingResources.NotAvailable;

                // Long values are cut: a 450-character string becomes its first 300 characters
                // plus '...', 303 characters in all.
                return returnValue.Length <= 300 ? returnValue : returnValue.Substring(0, 300) + "...";
            }
            catch
            {
                return AlertingResources.NotAvailable;
            }
        }
        internal void PrepareReportOptions()
        {
            // Only empty fields get defaults, so a title and summary entered by the user are kept.
            if (string.IsNullOrEmpty(ReportOptions.UserTitle))
                ReportOptions.UserTitle = BuildDefaultReportSubject();

            if (string.IsNullOrEmpty(ReportOptions.UserSummary))
                ReportOptions.UserSummary = BuildDefaultReportBody();
          
        }
        #endregion
        #region private

        private List<AlertingVariable> CreateVariables()
        {
            var allVariables = new List<AlertingVariable>
            {
                new AlertingVariable(AlertingVariableType.AlertName),
                new AlertingVariable(AlertingVariableType.AlertSeverity),
                new AlertingVariable(AlertingVariableType.AlertCondition),
                new AlertingVariable(AlertingVariableType.AlertType),
                new AlertingVariable(AlertingVariableType.AlertCreationDate),
                new AlertingVariable(AlertingVariableType.AlertModifiedDate),
                new AlertingVariable(AlertingVariableType.FriendlyServerName)
            };
            // Shared variables come first, followed by the subclass's own.
            allVariables.AddRange(CreateAlertSpecificVariables());
            return allVariables;
        }
        private string FillTemplate(string template, object observedData)
        {
            //backward compatibility, old format of injecting variables used '$VARIABLE$', new format is enclosing it with '%VARIABLE%'
            if (String.CompareOrdinal(this.AlertingVersion, "201503") < 0)
                template = template.Replace('$', '%');

            //we will use these mapped variables to fill out the template
            var mappedValues = MapLiveValuesToVariables(observedData);

            var outValue = new StringBuilder(template);
            foreach (var variable in Variables)
            {
                foreach (var placeholder in variable.Placeholders)
                {
                    // First throws when mappedValues has no entry for the variable's type. The
                    // lookup runs for every placeholder whether or not the template contains it,
                    // so MapLiveValuesToVariables must cover every type in Variables for the given
                    // observed data.
                    outValue = outValue.Replace(placeholder, mappedValues.First(m => m.Key == variable.Type).Value);
                }

            }

            return outValue.ToString();
        }
        #endregion
    }
}

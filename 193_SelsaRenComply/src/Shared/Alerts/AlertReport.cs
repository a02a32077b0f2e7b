namespace SelsaRen.Comply.Shared.Alerts
{
    using System;
    using System.Runtime.Serialization;
    using SelsaRen.Comply.Shared.Types.Entities;

    /// <summary>
    /// Base class for reports.
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(CrdSizeReport))]
    [KnownType(typeof(TamperingDetectedReport))]
    [KnownType(typeof(AuditEventReport))]
    [KnownType(typeof(DiskSpaceReport))]
    [KnownType(typeof(SqlConnectivityReport))]
    [KnownType(typeof(CustomSqlReport))]
    public abstract class AlertReport
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AlertReport"/> class.
        /// </summary>
        protected AlertReport()
        {
            // Reports start with the local creation time; subclasses that know the event time
            // overwrite it.
            TriggeredOn = new DateTimeOffset(DateTime.Now);
            // These placeholder options are only kept when a subclass does not set Options; every
            // report constructor shown here replaces them with a clone of the monitor's options.
            Options = new AlertReportOptions
                {
                    EmailTo = "receiver@mailaddress.example",
                    NotificationOptions = InformMe.ThroughGui | InformMe.ByEmail,
                    ShouldBeAggregated = true,
                    Summary = "n/a",
                    UserTitle = "n/a",
                    UserSummary = "n/a"
                };
            // A placeholder so that InstanceId is not null before a subclass copies the monitor's
            // value into it.
            InstanceId = new InstanceId(new InstanceName("uninitialized!", false, null), true);
        }

        /// <summary>
        /// Gets or sets the unique CRD Alert ID
        /// </summary>
        [DataMember]
        public Guid AlertId { get; set; }

        /// <summary>
        /// Gets or sets the name of the CRD Alert
        /// </summary>
        [DataMember]
        public string AlertName { get; set; }

        /// <summary>
        /// Gets or sets the audit event ID. If not present, represents by an empty GUID value.
        /// </summary>
        [DataMember]
        public Guid EventId { get; set; }

        /// <summary>
        /// Gets or sets the identification of instance on which issue
        /// to which report pertains occurs.
        /// </summary>
        [DataMember]
        public InstanceId InstanceId { get; set; }

        /// <summary>
        /// Gets or sets options how should this report be reported
        /// </summary>
        [DataMember]
        public AlertReportOptions Options { get; set; }

        /// <summary>
        /// Gets or sets on which time this report has been triggered.
        /// </summary>
        [DataMember]
        public DateTimeOffset? TriggeredOn { get; set; }

        /// <summary>
        /// Converts the report to its appropriate entity model for database storage
        /// </summary>
        /// <returns>Entity model of current object</returns>
        public AlertReportEntity ToEntity()
        {
            // A new Id is made on every call, so converting the same report twice gives two rows
            // with different ids.
            AlertReportEntity alertReport = new AlertReportEntity
            {
                AlertName = AlertName,
                Severity = (int)Options.Severity,
                TriggeredOn = TriggeredOn,
                ComplyInstanceName = Alert.GetFriendlyName(InstanceId),
                Summary = Options.Summary,
                UserTitle = Options.UserTitle,
                UserSummary = Options.UserSummary,
                Id = Guid.NewGuid(),
                AlertId = AlertId,
                EventId = EventId
            };
            return alertReport;
        }
    }
}

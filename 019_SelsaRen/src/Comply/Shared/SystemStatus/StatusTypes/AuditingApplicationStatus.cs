namespace SelsaRen.Comply.Shared.SystemStatus.StatusTypes
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Status reported for each per-server auditing service.
    /// </summary>
    [DataContract]
    public class AuditingApplicationStatus : Status
    {
        #region Constructors

        public AuditingApplicationStatus()
        {
        }

        #endregion Constructors

        #region Properties

        [DataMember]
        public string AuditingFilterString { get; set; }

        [DataMember]
        public bool CanBeforeAfterDbBeDeleted { get; set; }

        [DataMember]
        public bool IsActivated { get; set; }

        [DataMember]
        public bool IsBAConfigured { get; set; }

        [DataMember]
        public bool IsBeforeAfterDatabasePresent { get; set; }

        [DataMember]
        public bool IsBeforeAfterValidated { get; set; }

        [DataMember]
        public bool IsConfigurationStopped { get; set; }

        [DataMember]
        public bool IsTraceCollectionRunning { get; set; }

        /// <summary>
        /// Fixed per type so consumers can tell status kinds apart without checking the runtime
        /// type.
        /// </summary>
        public override StatusType Type => StatusType.AuditingApplication;

        [DataMember(Name = "Type")]
        private StatusType TypeData
        {
            get { return this.Type; }
            set { }
        }

        [DataMember]
        public string Version { get; set; }

        #endregion Properties

        #region Methods

        public override void Refresh()
        {
        }

        #endregion Methods
    }
}

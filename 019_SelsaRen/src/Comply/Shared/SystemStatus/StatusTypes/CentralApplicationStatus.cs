namespace SelsaRen.Comply.Shared.SystemStatus.StatusTypes
{
    using System.Runtime.Serialization;

    using SelsaRen.Activation;

    /// <summary>
    /// Status reported for the central service, covering activation, licence count and package
    /// loading.
    /// </summary>
    [DataContract]
    public class CentralApplicationStatus : Status
    {
        #region Constructors

        public CentralApplicationStatus()
        {
        }

        #endregion Constructors

        #region Properties

        [DataMember]
        public ActivationState ActivationState { get; set; }

        [DataMember]
        public bool IsConfigurationStopped { get; set; }

        [DataMember]
        public bool IsNumberOfLicensesExceeded { get; set; }

        [DataMember]
        public bool IsPackageLoadingRunning { get; set; }

        [DataMember]
        public int NumberOfLicenses { get; set; }

        /// <summary>
        /// The type travels with the data through the TypeData member below, which gives the
        /// serializer the setter it needs to read it back.
        /// </summary>
        public override StatusType Type => StatusType.CentralApplication;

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

        /// <summary>
        /// Returns a fresh AuditingApplicationStatus, not a copy of this object; none of these
        /// values are carried over.
        /// </summary>
        public AuditingApplicationStatus Clone()
        {
            return new AuditingApplicationStatus();
        }

        public override void Refresh()
        {
        }

        #endregion Methods
    }
}

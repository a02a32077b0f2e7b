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
        /// A get-only member is still marked DataMember so the type travels with the data; the
        /// serializer needs a setter to read it back.
        /// </summary>
        [DataMember]
        public override StatusType Type => StatusType.CentralApplication;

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

using System;

namespace SelsaRen.Activation
{
    /// <summary>
    /// Activation record of one product: read from the licence file or, without a valid one, from the stored trial.
    /// </summary>
    [Serializable]
    public class ActivationInfo
    {
        public ActivationInfo()
        {
            RegistrationInformation = string.Empty;
            HardwareID = string.Empty;
            ProductKey = string.Empty;
            ProductName = string.Empty;
            Signature = string.Empty;
        }

        public string RegistrationInformation { get; set; }

        public string HardwareID { get; set; }

        public DateTime TrialExpiryDate { get; set; }

        public DateTime LicenseSubscriptionExpiryDate { get; set; }

        public int NumberOfLicenses { get; set; }

        public string ProductKey { get; set; }

        public int Version { get; set; }

        public string Signature { get; set; }

        public int ProductID { get; set; }

        public string ProductName { get; set; }

        public int MajorBuildVersion { get; set; }
    }
}

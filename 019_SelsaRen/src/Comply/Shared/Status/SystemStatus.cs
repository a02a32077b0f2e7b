using System.Reflection;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Shared.Status
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [System.Serializable]
    public class SystemStatus
    {
        #region Properties

        /// <summary>
        /// The number of auditing instances that run condition is runnning
        /// </summary>
        public int RunningCount { get; set; }

        /// <summary>
        /// The number of auditing instances that run condition is unresponsive
        /// </summary>
        public int UnresponsiveCount { get; set; }

        /// <summary>
        /// The number of auditing instances that run condition is stopped
        /// </summary>
        public int StoppedCount { get; set; }

        /// <summary>
        /// In trial mode, indicates the number of instances after which there will be a full trial expiration
        /// </summary>
        public int FullInstanceCount { get; set; }

        public LicenseState LicenseState { get; set; }

        public System.DateTime LookupsLastChangedOn { get; set; }

        public InstanceName CentralInstanceName { get; set; }

        public bool PackageLoadingRunning { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// True for every state except Expired, including NotActivated.
        /// </summary>
        public bool IsActivated
        {
            get { return this.LicenseState != SelsaRen.Comply.Shared.Helpers.LicenseState.Expired; }
        }

        /// <summary>
        /// Stopped instances do not affect this. Only the license state and unresponsive instances
        /// do.
        /// </summary>
        public bool IsOK()
        {
            return this.LicenseState == SelsaRen.Comply.Shared.Helpers.LicenseState.Activated &&
                this.UnresponsiveCount == 0;
        }
        
        #endregion

        public string CentralStatus
        {
            get
            {
                string str = this.CentralInstanceName + " - ";

                // A running package load is reported before anything else, whatever the license
                // state.
                if (this.PackageLoadingRunning)
                {
                    return str + "Collecting packages";
                }

                if (this.LicenseState == SelsaRen.Comply.Shared.Helpers.LicenseState.Activated)
                {
                    return str + "Package loading stopped";
                }


                if (this.LicenseState == SelsaRen.Comply.Shared.Helpers.LicenseState.NotActivated)
                {
                    return str + "Package loading stopped (not activated)";
                }

                if (this.LicenseState == SelsaRen.Comply.Shared.Helpers.LicenseState.ActivatedButLicenseNumberExceeded)
                {
                    return str +
                        "Package loading stopped (auditing more instances than license allows)";
                }
                
                // Expired, and any state not tested above, ends up here.
                return str + "Unknown license state";
            }
        }

    }
}

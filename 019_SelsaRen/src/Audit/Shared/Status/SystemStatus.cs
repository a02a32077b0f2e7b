/*
 * Serializable summary of the central processor's state, combining license state, package loading
 * and per-instance counts, with a readable status line and a health check built from them.
 */
using SelsaRen.Audit.Shared.Helpers;

namespace SelsaRen.Audit.Shared.Status
{
    using System;

    using SelsaRen.Ssc.Communication;

    [Serializable]
    public class SystemStatus
    {
        #region Constructors

        public SystemStatus()
        {
        }

        #endregion Constructors

        #region Properties

        public InstanceName CentralInstanceName { get; set; }

        public string CentralStatus
        {
            get
            {
                // Package loading is checked first, so a running loader reports Collecting
                // packages whatever the license state. For a name that prints as X, with loading
                // stopped and NotActivated, the result is X - Package loading stopped (not
                // activated).
                var status = $"{this.CentralInstanceName} - ";

                if (this.PackageLoadingRunning)
                {
                    return status + "Collecting packages";
                }

                if (this.LicenseState == LicenseState.Activated)
                {
                    return status + "Package loading stopped";
                }

                if (this.LicenseState == LicenseState.NotActivated)
                {
                    return status + "Package loading stopped (not activated)";
                }

                if (this.LicenseState == LicenseState.ActivatedButLicenseNumberExceeded)
                {
                    return status + "Package loading stopped (auditing more instances than license allows)";
                }

                return status + "Unknown license state";
            }
        }

        public int FullInstanceCount { get; set; }

        /// <summary>
        /// True for every state except NotActivated, including ActivatedButLicenseNumberExceeded.
        /// </summary>
        public bool IsActivated => this.LicenseState != Helpers.LicenseState.NotActivated;

        public LicenseState LicenseState { get; set; }

        public bool PackageLoadingRunning { get; set; }

        public int RunningCount { get; set; }

        public int StoppedCount { get; set; }

        public int UnresponsiveCount { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Stricter than IsActivated: a license-exceeded state fails, and so does any unresponsive
        /// instance. Running and stopped counts play no part.
        /// </summary>
        public bool IsOK()
        {
            return this.LicenseState == Helpers.LicenseState.Activated &&
                   this.UnresponsiveCount == 0;
        }

        #endregion Methods
    }

}

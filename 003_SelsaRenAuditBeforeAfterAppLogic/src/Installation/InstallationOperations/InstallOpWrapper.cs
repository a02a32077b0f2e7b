using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using System.Collections.Generic;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations
{
    /// <summary>
    /// A simple wrapper over an installation request for a given database
    /// </summary>
    public class InstallOpWrapper
    {
        /// <summary>
        /// Gets or sets the installation config to be used for this wrapper
        /// </summary>
        public List<AuditConfig> InstallConfig
        {
            // When null, the job falls back to the config passed to InstallJob.
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the installation operation for the level of operation
        /// </summary>
        public BaseInstallationOperation InstallOp
        {
            get;
            set;
        }
    }
}

using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Communication
{
    /// <summary>
    /// Communication wrapper for the auditing installer
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class InstallerCommunicationId : CommunicationId
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the InstallerCommunicationId class.
        /// </summary>        
        public InstallerCommunicationId(string serverName)
        {
            // Installer ids carry no instance part, so this constant is shared by every server's
            // installer and only ServerName tells them apart.
            this.ServerName = serverName;
            this.Id = "Installer";
        }
        #endregion Constructor
    }
}

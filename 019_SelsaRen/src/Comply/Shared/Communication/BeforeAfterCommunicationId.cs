using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Communication
{
    /// <summary>
    /// Communication wrapper for the before after report host
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude=true, ApplyToMembers=true)]
    public class BeforeAfterCommunicationId : CommunicationId
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the BeforeAfterCommunicationId class.
        /// </summary>        
        public BeforeAfterCommunicationId(InstanceName fullInstanceName)
        {
            // A null instance name throws here when HostName is read, before any id is set.
            this.FullInstanceName = fullInstanceName;
            this.ServerName = fullInstanceName.HostName;

            // The "BeforeAfterInstance." prefix separates this id from the auditing id built for
            // the same instance.
            this.Id = "BeforeAfterInstance.{0}".With(FullInstanceName.GetSqlInstanceNameForCommunicationId());
        }

        #endregion Constructor

        #region Public methods

        /// <summary>
        /// Return full instance name
        /// </summary>
        public InstanceName FullInstanceName { get; set; }

        #endregion Public methods
    }
}

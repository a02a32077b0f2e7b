using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Communication
{
    /// <summary>
    /// Communication wrapper for the auditing host
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude=true, ApplyToMembers=true)]
    public class AuditingCommunicationId : CommunicationId
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the AuditingCommunicationId class.
        /// </summary>        
        public AuditingCommunicationId(InstanceName fullInstanceName)
        {
            // The stored instance name is kept as given; the id below is built from it once here,
            // so changing this property later does not change Id.
            this.FullInstanceName = fullInstanceName;
            this.ServerName = fullInstanceName.HostName;

            // The "AuditingInstance." prefix keeps this id apart from the before-after id of the
            // same instance.
            this.Id = "AuditingInstance.{0}".With(FullInstanceName.GetSqlInstanceNameForCommunicationId());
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

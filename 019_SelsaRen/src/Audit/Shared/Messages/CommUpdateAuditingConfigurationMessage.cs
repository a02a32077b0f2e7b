using System;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Message to update auditing configuration on server side
    /// </summary>
    [Serializable]
    public class CommUpdateAuditingConfigurationMessage : CommMessageBase
    {
        /// <summary>
        /// Leaves every member at its default, including a null configuration and instance.
        /// </summary>
        public CommUpdateAuditingConfigurationMessage()
        {
        }

        /// <summary>
        /// WarningMessage is not set here. It stays null until someone assigns it.
        /// </summary>
        public CommUpdateAuditingConfigurationMessage(AuditType currentAuditType, AuditingConfiguration auditingConfiguration, InstanceId instanceId, string userName)
        {
            InstanceId = instanceId;
            Username = userName;
            CurrentAuditType = currentAuditType;
            AuditingConfiguration = auditingConfiguration;
        }

        /// <summary>
        /// Audit type
        /// </summary>
        public AuditType CurrentAuditType { get; set; }

        /// <summary>
        /// Auditng configuration
        /// </summary>
        public AuditingConfiguration AuditingConfiguration { get; set; }

        /// <summary>
        /// Id of instance
        /// </summary>
        public InstanceId InstanceId { get; set; }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        /// <value>
        /// The username.
        /// </value>
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the warning message.
        /// </summary>
        /// <value>
        /// The warning message.
        /// </value>
        public string WarningMessage { get; set; }
    }
}

using System;

namespace SelsaRen.Comply.Shared.Communication
{
    /// <summary>
    /// Types of peers taking part in the communication.
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public enum PeerTypes
    {
        /// <summary>
        /// Central
        /// </summary>
        Central = 0,
        /// <summary>
        /// Instance manager
        /// </summary>
        InstanceManager = 1,
        /// <summary>
        /// Manager
        /// </summary>
        SelsaRenManager = 2,
        /// <summary>
        /// Auditing instance
        /// </summary>
        AuditingInstance = 3,
    }
}

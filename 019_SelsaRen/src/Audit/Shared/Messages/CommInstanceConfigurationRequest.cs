using System;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Represents message sent from client to central server for forwarding to specified instance to request
    /// configuration (CommPushConfiguration) push.
    /// </summary>
    [Serializable]
    public class CommInstanceConfigurationRequest : CommMessageBase
    {
        /// <summary>
        /// No parameterless constructor exists, and the setter is private. The configuration is
        /// fixed at construction.
        /// </summary>
        public CommInstanceConfigurationRequest(ConfigurationInfo configInfo)
        {
            ConfigInfo = configInfo;
        }
        public ConfigurationInfo ConfigInfo { get; private set; }
    }
}

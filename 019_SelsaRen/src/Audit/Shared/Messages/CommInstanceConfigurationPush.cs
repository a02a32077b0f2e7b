using System;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Represents message sent from central to instance Instance Audit Data service with its configuration.
    /// It which instance should receive configuration is specified in ConfigInfo.InstancesList.
    /// </summary>
    [Serializable]
    public class CommInstanceConfigurationPush : CommMessageBase
    {
        /// <summary>
        /// The target instance is read from the configuration itself, not from a separate field.
        /// </summary>
        public CommInstanceConfigurationPush(ConfigurationInfo configInfo)
        {
            ConfigInfo = configInfo;
        }
        /// <summary>
        /// Configuration data
        /// </summary>
        public ConfigurationInfo ConfigInfo { get; private set; }
    }
}

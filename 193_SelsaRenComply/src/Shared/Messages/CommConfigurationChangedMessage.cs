/*
 * Serializable message that carries a set of configuration entries together with the system
 * settings, both settable after construction. The parameterless constructor leaves both null.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Comply.Shared.Settings;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [System.Reflection.Obfuscation(ApplyToMembers = true, Exclude = true)]
    public class CommConfigurationChangedMessage : CommMessageBase
    {
        public CommConfigurationChangedMessage() { }

        public CommConfigurationChangedMessage(IEnumerable<ConfigurationInfo> configInfo, SystemSettings systemSettings)
        {
            ConfigInfo = configInfo;
            SystemSettings = systemSettings;
        }

        public IEnumerable<ConfigurationInfo> ConfigInfo { get; set; }

        public SystemSettings SystemSettings { get; set; }
    }
}

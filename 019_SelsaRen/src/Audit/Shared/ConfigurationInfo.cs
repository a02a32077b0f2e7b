using System;

namespace SelsaRen.Audit.Shared
{
    /// <summary>
    /// The auditing configuration of one instance, as it is sent between central and auditing processors.
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(ApplyToMembers = true, Exclude = true)]
    public class ConfigurationInfo
    {
        public ConfigurationInfo()
        {
        }

        public ConfigurationInfo(InstanceId sessionInfo, Configuration config, string error = "")
        {
            SessionInfo = sessionInfo;
            Config = config;
            Error = error;
        }

        public InstanceId SessionInfo { get; set; }
        public Configuration Config { get; set; }
        public string Error { get; set; }
    }
}

/*
 * Settings shared by the configuration types. The constructor sets nothing, so both reference
 * properties start null and both flags start false.
 */
using System;

namespace SelsaRen.Audit.Shared
{
    [Serializable]
    public class ConfigurationBase
    {
        public ConfigurationBase()
        {
        }

        public AlertingConfiguration AlertingConfiguration { get; set; }
        public BeforeAfterConfiguration BeforeAfterConfiguration { get; set; }
        public bool IsActivated { get; set; }
        public bool IsStopped { get; set; }
    }
}

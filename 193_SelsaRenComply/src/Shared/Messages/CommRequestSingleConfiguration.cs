/*
 * Serializable message carrying one configuration entry plus a Success flag. Neither constructor
 * sets Success, so it starts false until set elsewhere.
 */
using System;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [System.Reflection.Obfuscation(ApplyToMembers = true, Exclude = true)]
    public class CommRequestSingleConfiguration : CommMessageBase
    {
        public CommRequestSingleConfiguration(ConfigurationInfo configInfo)
        {
            this.ConfigInfo = configInfo;
        }

        public CommRequestSingleConfiguration()
        {
        }

        public bool Success { get; set; }

        public ConfigurationInfo ConfigInfo { get; set; }
    }
}

/*
 * Serializable message carrying a ComplyVersion value. Built without an argument it reports
 * ComplyVersion.V4; otherwise it holds the version given.
 */
using System;
using SelsaRen.Comply.Shared.Packages;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [System.Reflection.Obfuscation(ApplyToMembers = true, Exclude = true)]
    public class CommRequestVersion : CommMessageBase
    {
        public CommRequestVersion()
        {
            CurrentVersion = ComplyVersion.V4;
        }

        public CommRequestVersion(ComplyVersion version)
        {
            this.CurrentVersion = version;
        }

        public ComplyVersion CurrentVersion { get; set; }
    }
}

/*
 * Serializable message with a user name, lookup data as XML and a LookupsLoadedOn time. That time
 * holds DateTime.MinValue until set.
 */
using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommReportLookupsGetMessage : CommMessageBase
    {
        public CommReportLookupsGetMessage()
        {
        }

        public string Username { get; set; }

        public string LookupsXml { get; set; }

        public DateTime LookupsLoadedOn { get; set; }
    }
}

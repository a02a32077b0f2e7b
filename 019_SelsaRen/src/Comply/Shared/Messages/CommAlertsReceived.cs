using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommAlertsReceived : CommMessageBase
    {
        public CommAlertsReceived()
        {
            // Defaults to a partial list, so receivers treat the alerts as an increment and not as
            // a full replacement.
            PartialList = true; // for backwards compatibility while ComplyServers transition to the new list incrementing way
        }
        public bool PartialList { get; set; }
        public IEnumerable<AlertReportEntity> Alerts { get; set; }
    }
}

/*
 * Serializable message identifying one custom report definition by Guid. The parameterless
 * constructor leaves ReportDefinitionId at Guid.Empty until the setter runs.
 */
using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommReportCustomDefinitionDeleteMessage : CommMessageBase
    {
        public CommReportCustomDefinitionDeleteMessage(Guid reportDefinitionId)
        {
            ReportDefinitionId = reportDefinitionId;
        }

        public CommReportCustomDefinitionDeleteMessage()
        {
        }

        public Guid ReportDefinitionId { get; set; }
    }
}

/*
 * Serializable message naming an exported report by Guid together with a user name. The
 * two-argument constructor sets both, and the parameterless one leaves Guid.Empty and null.
 */
using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommReportExportRemoveMessage : CommMessageBase
    {
        public CommReportExportRemoveMessage(Guid exportedReportId, string username)
        {
            ExportedReportId = exportedReportId;
            Username = username;
        }

        public CommReportExportRemoveMessage()
        {
        }

        public Guid ExportedReportId { get; set; }

        public string Username { get; set; }
    }
}

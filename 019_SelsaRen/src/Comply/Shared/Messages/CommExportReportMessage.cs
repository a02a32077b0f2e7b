/*
 * Serializable message naming a report through ReportName. The name is set by the constructor, or
 * left null by the parameterless one until the setter runs.
 */
using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommExportReportMessage : CommMessageBase
    {
        public CommExportReportMessage(string reportName)
        {
            ReportName = reportName;
        }

        public CommExportReportMessage()
        {
        }

        public string ReportName { get; set; }
    }
}

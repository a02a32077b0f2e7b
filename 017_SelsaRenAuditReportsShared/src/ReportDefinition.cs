using System;
using System.Reflection;

namespace SelsaRen.Audit.Reports.Shared
{
    /// <summary>
    /// What a report shows: its columns and its sort order.
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class ReportDefinition
    {
        public OutputColumn[][] DisplayColumns { get; set; }

        public OrderByColumn[] OrderBy { get; set; }
    }
}

using System;
using System.Reflection;

namespace SelsaRen.Audit.Reports.Shared
{
    /// <summary>
    /// A column shown by a report.
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class OutputColumn
    {
        public ColumnType ColumnType { get; set; }

        public override string ToString()
        {
            return ColumnType.ToString();
        }
    }
}

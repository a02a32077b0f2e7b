using System;
using System.Reflection;

namespace SelsaRen.Audit.Reports.Shared
{
    /// <summary>
    /// A column a report is sorted by.
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class OrderByColumn
    {
        public ColumnType ColumnType { get; set; }

        public bool Descending { get; set; }
    }
}

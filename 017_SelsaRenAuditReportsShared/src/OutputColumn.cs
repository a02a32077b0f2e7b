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

        [System.Xml.Serialization.XmlIgnore]
        public Column Column
        {
            get
            {
                Column column;
                return Column.Columns.TryGetValue(ColumnType, out column) ? column : null;
            }
        }

        public override string ToString()
        {
            return ColumnType.ToString();
        }
    }
}

/*
 * Identifies an output column by its ColumnType alone, and resolves the Column definition and its
 * sub-detail status from the static tables on Column at each access. Only the enum value is
 * stored, so serialization carries just that field, and ToString returns the enum's name.
 */
using System;
using System.Linq;
using System.Reflection;

namespace SelsaRen.Comply.Reports.Shared.Columns
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class OutputColumn
    {
        public ColumnType ColumnType { get; set; }

        public Column Column
        {
            get
            {
                return Columns.Column.Columns[ColumnType];
            }
        }

        /// <summary>
        ///     Check for a column that we define as a sub detail column.
        /// </summary>
        public bool IsSubDetail
        {
            get
            {
                return Columns.Column.SubDetailColumns.Contains(ColumnType);
            }
        }

        public override string ToString()
        {
            return ColumnType.ToString();
        }
    }
}

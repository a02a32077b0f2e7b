/*
 * Describes one sort key as a column type plus a direction, and resolves the Column from the
 * static Column.Columns map on every read.
 */
using System;

using SelsaRen.Comply.Reports.Shared.Columns;

namespace SelsaRen.Comply.Reports.Shared
{
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class OrderByColumn
    {
        public ColumnType ColumnType { get; set; }
        public bool Descending { get; set; }
        public Column Column
        {
            get { return Column.Columns[ColumnType]; }
        }
    }
}

/*
 * Groups a column's filter expressions into one condition, rendered as their OR inside parentheses
 * and optionally negated, and can wrap itself as a leaf Node for filter trees.
 */
using System;
using System.Linq;

using SelsaRen.Comply.Reports.Custom.Filtering.Expressions;
using SelsaRen.Comply.Reports.Shared.Columns;

namespace SelsaRen.Comply.Reports.Custom.Filtering
{
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class Filter
    {
        public OutputColumn Source { get; set; }
        public Column Column { get { return Source.Column; } }
        public ColumnType ColumnType { get { return Source.ColumnType; } set { Source.ColumnType = value; } }
        public FilterExpression[] Expressions { get; set; }
        public bool IsInverted { get; set; }

        public Filter()
        {
            // Source must exist before use, because Column and ColumnType read and write through
            // it.
            this.Source = new OutputColumn();
        }

        public override string ToString()
        {
            // Each expression gets the column name as its first format argument; an empty array
            // renders as "()".
            string[] expressions = Expressions.Select(expression => expression.ToSqlExpression(Column.Name)).ToArray();
            return String.Format(IsInverted ? "NOT ({0})" : "({0})", String.Join(" OR ", expressions));
        }

        public Node WrapAsNode()
        {
            return new Node() { Filter = this };
        }
    }
}

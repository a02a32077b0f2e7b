/*
 * Groups a column with expressions that are ORed together and optionally negated, and can wrap
 * itself in a Node for a filter tree.
 */
using System;
using System.Linq;
using SelsaRen.Comply.Reports.Custom.Filtering.Expressions;
using SelsaRen.Comply.Reports.Shared.Columns;

namespace SelsaRen.Comply.Reports.Custom.Filtering
{
	[Serializable]
	[System.Reflection.Obfuscation(Exclude = true,  ApplyToMembers = true)]
	public class Filter
	{
		public OutputColumn Source { get; set; }
		/// <summary>
		/// Column and ColumnType read through Source, which the constructor creates so object
		/// initializers can set ColumnType at once.
		/// </summary>
		public Column Column { get { return Source.Column; } }
		public ColumnType ColumnType { get { return this.Source.ColumnType; } set { this.Source.ColumnType = value; } }
		public FilterExpression[] Expressions { get; set; }
		public bool IsInverted { get; set; }

		public Filter()
		{
			Source = new OutputColumn();
		}

		public override string ToString()
		{
			// The column name fills each expression's first format slot. Two expressions yield (e1
			// OR e2), or NOT (e1 OR e2) when inverted; an empty array gives ().
			var expressionStrings = Expressions.Select(expression => expression.ToSqlExpression(Column.Name)).ToArray();
			return string.Format(IsInverted ? "NOT ({0})" : "({0})", string.Join(" OR ", expressionStrings));
		}

		public Node WrapAsNode()
		{
			return new Node { Filter = this };
		}
	}
}

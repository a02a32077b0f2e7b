/*
 * Groups a source table's rows by the values of one or more named columns and returns one row per
 * group: the group values followed by one value per aggregate expression. GetResult fetches the
 * source, lets GroupByHelper lay out the result columns, then passes its key and row builders to
 * LINQ GroupBy with a comparer that matches keys value by value.
 */
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.Scripting.Types;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.OfflineMetadata.Evaluators
{
	public class GroupByEvaluator : Evaluator
	{
		private readonly IEvaluate m_source;
		private readonly string[] m_groupColumnNames;
		private readonly ICollection<AggregateExpression> m_aggregateExpressions;

		public GroupByEvaluator(IEvaluate source, string[] groupColumnNames, ICollection<AggregateExpression> aggregateExpressions)
		{
			m_source = source;
			m_groupColumnNames = groupColumnNames;
			m_aggregateExpressions = aggregateExpressions;
		}

		public GroupByEvaluator(IEvaluate source, string groupColumnName, ICollection<AggregateExpression> aggregateExpressions)
			: this(source, new[] { groupColumnName }, aggregateExpressions)
		{
		}

		private IEvaluate Source
		{
			get { return m_source; }
		}

		public override OfflineDataTable GetResult()
		{
			var table = Source.GetResult();

			var groupHelper = new GroupByHelper(table, m_groupColumnNames, m_aggregateExpressions);
			// LINQ emits groups in the order their first row appears, so result rows follow the
			// first occurrence of each key in the source.
			var aggregatedRows = table.Rows.GroupBy<SimpleDataRow, object[], SimpleDataRow>(groupHelper.GetKey, groupHelper.GetRow, GroupByHelper.GetComparer());
			groupHelper.Result.Rows.AddRange(aggregatedRows);
			return groupHelper.Result;
		}

		private class GroupByHelper
		{
			private readonly OfflineDataTable m_result;
			private readonly int[] m_groupColumnIndexes;
			private readonly IEnumerable<AggregateExpression> m_aggregateExpressions;

			internal GroupByHelper(OfflineDataTable table, string[] groupColumnNames, IEnumerable<AggregateExpression> aggregateExpressions)
			{
				m_aggregateExpressions = aggregateExpressions;
				m_groupColumnIndexes = new int[groupColumnNames.Length];
				m_result = new OfflineDataTable();
				for (var i = 0; i < groupColumnNames.Length; i++)
				{
					// Example: group names ["B","A"] over source columns A,B,C give indexes [1,0],
					// so result column 0 is a clone of B and result column 1 a clone of A.
					m_groupColumnIndexes[i] = table.Columns.GetColumnIndexByName(groupColumnNames[i]);
					var column = table.Columns[m_groupColumnIndexes[i]];
					m_result.Columns.Add(column.Clone());
				}

				foreach (var aggregateExpression in aggregateExpressions)
				{
					var aggregateColumn = table.Columns.GetColumnByName(aggregateExpression.ColumnName);
					m_result.Columns.Add(new SimpleDataColumn(aggregateExpression.AggregateColumnName, aggregateColumn.Type));
				}
			}

			public OfflineDataTable Result
			{
				get { return m_result; }
			}

			internal static IEqualityComparer<object[]> GetComparer()
			{
				return new KeyEqualityComparer();
			}

			internal object[] GetKey(SimpleDataRow row)
			{
				var key = new object[m_groupColumnIndexes.Length];
				var i = 0;
				foreach (var groupColumnIndex in m_groupColumnIndexes)
				{
					key[i] = row[groupColumnIndex];
					i++;
				}

				return key;
			}

			internal SimpleDataRow GetRow(object[] key, IEnumerable<SimpleDataRow> rows)
			{
				var newResultRow = Result.NewRow();
				// Only the first row of the group is read, since every row in a group shares the
				// same group values; the break stops after it.
				foreach (var row in rows)
				{
					for (var columnIndex = 0; columnIndex < m_groupColumnIndexes.Length; columnIndex++)
					{
						newResultRow[columnIndex] = row[m_groupColumnIndexes[columnIndex]];
					}

					break;
				}

				var i = 0;
				// Aggregate values start right after the group columns; with two group columns and
				// three aggregates they fill result columns 2, 3 and 4, in the order of the
				// expression collection.
				var aggregateColumnIndexShift = m_groupColumnIndexes.Length;
				foreach (var aggregateExpr in m_aggregateExpressions)
				{
					newResultRow[aggregateColumnIndexShift] = aggregateExpr.EvaluateFunction(rows);
					i++;
					aggregateColumnIndexShift++;
				}

				return newResultRow;
			}
		}

		private class KeyEqualityComparer : IEqualityComparer<object[]>
		{
			public bool Equals(object[] x, object[] y)
			{
				var i = 0;
				foreach (var val in x)
				{
					if (!val.Equals(y[i]))
						return false;
					i++;
				}

				return true;
			}

			public int GetHashCode(object[] obj)
			{
				var hashCode = 0;
				foreach (var val in obj)
				{
					// XOR ignores position, so keys holding the same values in a different order
					// share a hash code; Equals still tells them apart.
					hashCode ^= val.GetHashCode();
				}

				return hashCode;
			}
		}
	}
}

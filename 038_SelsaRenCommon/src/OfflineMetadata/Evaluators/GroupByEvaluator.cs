/*
 * Groups the rows of a source table by the values of one or more named columns and yields one
 * output row per distinct key: the key values first, then one computed value per aggregate
 * expression. GetResult evaluates the source table. A GroupByHelper then finds the group column
 * positions and builds the output schema, and LINQ GroupBy calls its GetKey for every row and its
 * GetRow for every group. The nested comparer matches key arrays position by position, so rows
 * with equal key values fall into one group.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Evaluators
{
    public class GroupByEvaluator : Evaluator
    {
        /// <summary>
        /// Aggregates in the order their output columns appear, right after the group columns.
        /// </summary>
        private readonly ICollection<AggregateExpression> m_aggregateExpressions;
        private readonly string[] m_groupColumnNames;

        /// <summary>
        /// Only stores its arguments; the source is evaluated later, on each GetResult call.
        /// </summary>
        public GroupByEvaluator(IEvaluate source, string[] groupColumnNames, ICollection<AggregateExpression> aggregateExpressions)
        {
            Source = source;
            m_groupColumnNames = groupColumnNames;
            m_aggregateExpressions = aggregateExpressions;
        }

        public GroupByEvaluator(IEvaluate source, string groupColumnName, ICollection<AggregateExpression> aggregateExpressions)
            : this(source, new[] { groupColumnName }, aggregateExpressions)
        {
        }

        /// <summary>
        /// The params overloads let callers list aggregates inline; the array is passed on as the
        /// collection.
        /// </summary>
        public GroupByEvaluator(IEvaluate source, string[] groupColumnNames, params AggregateExpression[] aggregateExpressions)
            : this(source, groupColumnNames, (ICollection<AggregateExpression>)aggregateExpressions)
        {
        }

        public GroupByEvaluator(IEvaluate source, string groupColumnName, params AggregateExpression[] aggregateExpressions)
            : this(source, new[] { groupColumnName }, (ICollection<AggregateExpression>)aggregateExpressions)
        {
        }

        private IEvaluate Source { get; }

        public override OfflineDataTable GetResult()
        {
            // The source is evaluated again on every call, and each call builds a new result
            // table.
            var sourceResult = Source.GetResult();

            var helper = new GroupByHelper(sourceResult, m_groupColumnNames, m_aggregateExpressions);

            // GroupBy is lazy, so keys and rows are computed only when AddRange enumerates it.
            // Groups come out in the order each key is first met: source keys A, B, A give output
            // rows for A, then B.
            var rows = sourceResult.Rows
                .GroupBy(helper.GetKey, helper.GetRow, GroupByHelper.GetComparer());

            helper.Result.Rows.AddRange(rows);

            return helper.Result;
        }

        /// <summary>
        /// Holds the per-call state that GetKey and GetRow share: the group column positions in the
        /// source and the result table whose schema they fill.
        /// </summary>
        private class GroupByHelper
        {
            private readonly IEnumerable<AggregateExpression> m_aggregateExpressions;
            private readonly int[] m_groupColumnIndexes;

            internal GroupByHelper(OfflineDataTable table, string[] groupColumnNames, IEnumerable<AggregateExpression> aggregateExpressions)
            {
                m_aggregateExpressions = aggregateExpressions;
                m_groupColumnIndexes = new int[groupColumnNames.Length];

                Result = new OfflineDataTable();
                // Result columns 0..n-1 are clones of the group columns in the order given, and
                // GetRow writes the key values to these same positions.
                for (var i = 0; i < groupColumnNames.Length; i++)
                {
                    m_groupColumnIndexes[i] = table.Columns.GetColumnIndexByName(groupColumnNames[i]);

                    var column = table.Columns[m_groupColumnIndexes[i]];
                    Result.Columns.Add(column.Clone());
                }

                // Each aggregate adds a column named by AggregateColumnName, typed like the source
                // column it reads. Grouping by Region with one aggregate over Amount named Total
                // gives columns Region, Total.
                foreach (var aggregateExpression in aggregateExpressions)
                {
                    var column = table.Columns.GetColumnByName(aggregateExpression.ColumnName);
                    Result.Columns.Add(new SimpleDataColumn(aggregateExpression.AggregateColumnName, column.Type));
                }
            }

            public OfflineDataTable Result { get; }

            internal static IEqualityComparer<object[]> GetComparer()
            {
                return new KeyEqualityComparer();
            }

            /// <summary>
            /// Builds the grouping key from the row's values at the group column positions, in
            /// group column order.
            /// </summary>
            internal object[] GetKey(SimpleDataRow row)
            {
                var key = new object[m_groupColumnIndexes.Length];
                var index = 0;

                foreach (var columnIndex in m_groupColumnIndexes)
                {
                    key[index] = row[columnIndex];
                    index++;
                }

                return key;
            }

            /// <summary>
            /// The key argument is not read. Key values are copied from the group's first row,
            /// which under the comparer holds the same values as every other row of the group.
            /// </summary>
            internal SimpleDataRow GetRow(object[] key, IEnumerable<SimpleDataRow> rows)
            {
                var resultRow = Result.NewRow();

                foreach (var row in rows)
                {
                    for (var i = 0; i < m_groupColumnIndexes.Length; i++)
                    {
                        resultRow[i] = row[m_groupColumnIndexes[i]];
                    }

                    // Only the first row is needed, so the loop stops after it; every group
                    // GroupBy produces holds at least one row.
                    break;
                }

                var index = 0;
                // Aggregate results start right after the group columns, matching the schema built
                // in the constructor.
                var columnIndex = m_groupColumnIndexes.Length;
                foreach (var aggregateExpression in m_aggregateExpressions)
                {
                    // Each aggregate receives all rows of the group.
                    resultRow[columnIndex] = aggregateExpression.EvaluateFunction(rows);
                    index++;
                    columnIndex++;
                }

                return resultRow;
            }
        }

        /// <summary>
        /// Compares keys by value; with array reference equality every row would form its own
        /// group.
        /// </summary>
        private class KeyEqualityComparer : IEqualityComparer<object[]>
        {
            public bool Equals(object[] x, object[] y)
            {
                var index = 0;
                foreach (var xValue in x)
                {
                    // Values are compared position by position with Equals.
                    if (!xValue.Equals(y[index]))
                        return false;

                    index++;
                }

                return true;
            }

            public int GetHashCode(object[] obj)
            {
                var hashCode = 0;

                foreach (var value in obj)
                {
                    // XOR of the value hashes, which ignores value order, while Equals still tells
                    // keys apart by position. Keys (1, 2) and (2, 1) share the hash 3 yet form
                    // separate groups.
                    hashCode ^= value.GetHashCode();
                }

                return hashCode;
            }
        }
    }
}

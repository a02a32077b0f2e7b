/*
 * Joins the rows of two source tables on one or more key columns and builds a new table from
 * columns of both sides. GetResult evaluates both sources. A JoinHelper then finds the key column
 * positions and types and lays out the output schema from the configurator's selectors, or from
 * all columns of both tables when there are none. An Inner join type runs LINQ Join; any other
 * type runs GroupJoin and expands each left row with its matches, so a left row with no match
 * still yields one row. Keys are object arrays converted to a common type per key pair and matched
 * by a comparer that compares byte arrays by content.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Evaluators
{
    public class JoinEvaluator : Evaluator
    {
        private readonly JoinConfigurator m_configurator;
        private readonly IEvaluate m_leftSource;
        private readonly IEvaluate m_rightSource;

        /// <summary>
        /// Only stores the sources and settings; nothing is evaluated until GetResult.
        /// </summary>
        public JoinEvaluator(IEvaluate leftSource, IEvaluate rightSource, JoinConfigurator configurator)
        {
            m_leftSource = leftSource;
            m_rightSource = rightSource;
            m_configurator = configurator;
        }

        public override OfflineDataTable GetResult()
        {
            // Both sources are evaluated in full before the helper is built, because the helper
            // reads both schemas.
            var leftSourceResult = m_leftSource.GetResult();
            var rightSourceResult = m_rightSource.GetResult();
            var helper = new JoinHelper(leftSourceResult, rightSourceResult, m_configurator);

            IEnumerable<SimpleDataRow> rows;

            if (m_configurator.JoinType == JoinType.Inner)
            {
                // Enumerable.Join emits one row per matching left and right pair. A left row with
                // no match is dropped, and a left row with three matches gives three rows.
                rows = leftSourceResult.Rows
                    .Join(
                        rightSourceResult.Rows,
                        helper.GetLeftKey,
                        helper.GetRightKey,
                        helper.GetRow,
                        JoinHelper.GetComparer());
            }
            else
            {
                // GroupJoin pairs each left row with all its matching right rows, possibly none,
                // and GetRows turns each pair into output rows, so every left row is kept as in a
                // left outer join.
                rows = leftSourceResult.Rows
                    .GroupJoin(
                        rightSourceResult.Rows,
                        helper.GetLeftKey,
                        helper.GetRightKey,
                        (row, joinedRow) => new JoinedRow(row, joinedRow),
                        JoinHelper.GetComparer())
                    .SelectMany(helper.GetRows);
            }

            // The LINQ query is lazy and runs here, filling the table whose schema the helper
            // built.
            helper.Result.Rows.AddRange(rows);

            return helper.Result;
        }

        /// <summary>
        /// Carries one left row and the right rows GroupJoin matched to it, from the GroupJoin step
        /// to GetRows.
        /// </summary>
        private struct JoinedRow
        {
            public JoinedRow(SimpleDataRow row, IEnumerable<SimpleDataRow> joinedRows)
                : this()
            {
                Row = row;
                JoinedRows = joinedRows;
            }

            public SimpleDataRow Row { get; }

            public IEnumerable<SimpleDataRow> JoinedRows { get; }
        }

        /// <summary>
        /// Per-call state shared by the key selectors and row builders: key column descriptions,
        /// the output column mapping and the result table.
        /// </summary>
        private class JoinHelper
        {
            /// <summary>
            /// Kept only to create the right-side row for a left row that has no match.
            /// </summary>
            private readonly OfflineDataTable m_rightTable;
            private readonly List<KeyColumn> m_keysColumns = new List<KeyColumn>();
            private readonly List<OutputColumn> m_outputColumns = new List<OutputColumn>();

            internal JoinHelper(OfflineDataTable leftTable, OfflineDataTable rightTable, JoinConfigurator configurator)
            {
                // The output schema and column mapping are built first. Key columns are resolved
                // next, and a key name missing on either side raises ArgumentException.
                Result = InitializeOutputColumns(leftTable, rightTable, configurator);

                m_rightTable = rightTable;

                foreach (var keyPair in configurator.Keys)
                {
                    var column = new KeyColumn();

                    column.LeftColumnIndex = leftTable.Columns.GetColumnIndexByName(keyPair.Key);
                    if (column.LeftColumnIndex < 0)
                    {
                        throw new ArgumentException("Can't found column [" + keyPair.Key + "] in left data source.");
                    }

                    // Each key pair records both column types so AddKeyColumn can pick a common
                    // type for comparison.
                    column.LeftColumnType = leftTable.Columns[column.LeftColumnIndex].Type;

                    column.RightColumnIndex = rightTable.Columns.GetColumnIndexByName(keyPair.Value);
                    if (column.RightColumnIndex < 0)
                    {
                        throw new ArgumentException("Can't found column [" + keyPair.Value + "] in right data source.");
                    }

                    column.RightColumnType = rightTable.Columns[column.RightColumnIndex].Type;

                    AddKeyColumn(column);
                }
            }

            public OfflineDataTable Result { get; }

            internal static IEqualityComparer<object[]> GetComparer()
            {
                return new KeyEqualityComparer();
            }

            /// <summary>
            /// Each value is converted by TypeHelper.ConvertValue from the left column's type to
            /// the pair's common type. GetRightKey converts the right side to the same target type,
            /// so each key position is compared in one type.
            /// </summary>
            internal object[] GetLeftKey(SimpleDataRow row)
            {
                var key = new object[m_keysColumns.Count];
                var index = 0;

                foreach (var keysColumn in m_keysColumns)
                {
                    key[index] = TypeHelper.ConvertValue(
                        row[keysColumn.LeftColumnIndex], keysColumn.LeftColumnType, keysColumn.CommonColumnType);
                    index++;
                }

                return key;
            }

            /// <summary>
            /// Mirrors GetLeftKey with the right column positions and types; positions in both keys
            /// follow the order of configurator.Keys.
            /// </summary>
            internal object[] GetRightKey(SimpleDataRow row)
            {
                var key = new object[m_keysColumns.Count];
                var index = 0;

                foreach (var keysColumn in m_keysColumns)
                {
                    key[index] = TypeHelper.ConvertValue(
                        row[keysColumn.RightColumnIndex], keysColumn.RightColumnType, keysColumn.CommonColumnType);
                    index++;
                }

                return key;
            }

            /// <summary>
            /// Result selector for the inner join, producing one output row per matching pair.
            /// </summary>
            internal SimpleDataRow GetRow(SimpleDataRow leftRow, SimpleDataRow rightRow)
            {
                var resultRow = Result.NewRow();
                FillRow(resultRow, leftRow, rightRow);

                return resultRow;
            }

            /// <summary>
            /// Builds the output rows for one left row: one per matched right row, or, when none
            /// matched, one row whose right-side values come from a new row of the right table.
            /// </summary>
            internal IEnumerable<SimpleDataRow> GetRows(JoinedRow joinedRow)
            {
                var result = new List<SimpleDataRow>();
                foreach (var rightRow in joinedRow.JoinedRows)
                {
                    var resultRow = Result.NewRow();
                    FillRow(resultRow, joinedRow.Row, rightRow);
                    result.Add(resultRow);
                }

                if (result.Count == 0)
                {
                    var resultRow = Result.NewRow();
                    // m_rightTable.NewRow() supplies the right-side values when nothing matched,
                    // so the left row is still output.
                    FillRow(resultRow, joinedRow.Row, m_rightTable.NewRow());
                    result.Add(resultRow);
                }

                return result;
            }

            /// <summary>
            /// The common type is computed once per key pair here, not once per row.
            /// </summary>
            private void AddKeyColumn(KeyColumn keyColumn)
            {
                keyColumn.CommonColumnType =
                    TypeHelper.GetCommonType(keyColumn.LeftColumnType, keyColumn.RightColumnType);
                m_keysColumns.Add(keyColumn);
            }

            /// <summary>
            /// Adds one output column per source column, keeping its type. Names become
            /// "prefix.name", so prefix "o" and column "Id" give "o.Id"; a null prefix keeps the
            /// name unchanged.
            /// </summary>
            private static void AddStarColumn(OfflineDataTable table, IEnumerable<SimpleDataColumn> columns,
                string prefix)
            {
                foreach (var column in columns)
                {
                    var columnName = prefix == null
                        ? column.Name
                        : string.Format(CultureInfo.InvariantCulture, "{0}.{1}", prefix, column.Name);

                    table.Columns.Add(new SimpleDataColumn(columnName, column.Type));
                }
            }

            /// <summary>
            /// Walks the output mapping in order and writes each entry into resultRow at its
            /// DestinationIndex; a null source row leaves that entry's columns unset.
            /// </summary>
            private void FillRow(SimpleDataRow resultRow, SimpleDataRow leftRow, SimpleDataRow rightRow)
            {
                foreach (var outputColumn in m_outputColumns)
                {
                    var sourceRow = outputColumn.FromLeftDataSource ? leftRow : rightRow;

                    // A star entry copies the whole source ItemArray into the result ItemArray
                    // starting at DestinationIndex, covering as many output columns as the source
                    // has.
                    if (outputColumn.IsStart)
                    {
                        if (sourceRow != null)
                        {
                            sourceRow.ItemArray.CopyTo(resultRow.ItemArray, outputColumn.DestinationIndex);
                        }

                        continue;
                    }

                    if (sourceRow != null)
                    {
                        // A JoinExpression selector computes its value from the source row; a
                        // plain column copies the value at SourceIndex.
                        if (outputColumn.JoinExpression != null)
                        {
                            resultRow[outputColumn.DestinationIndex] =
                                outputColumn.JoinExpression.Evaluate(sourceRow);
                        }
                        else
                        {
                            resultRow[outputColumn.DestinationIndex] = sourceRow[outputColumn.SourceIndex];
                        }
                    }
                }
            }

            /// <summary>
            /// Builds the result schema and m_outputColumns together and in the same order, so each
            /// entry's DestinationIndex is the position of its first column in the result.
            /// </summary>
            private OfflineDataTable InitializeOutputColumns(OfflineDataTable leftDataSource,
                OfflineDataTable rightDataSource, JoinConfigurator configurator)
            {
                var result = new OfflineDataTable();

                // Without selectors the output is every left column followed by every right
                // column, with one star entry for each side.
                if (configurator.Selectors == null)
                {
                    var leftOutputColumn = new OutputColumn
                    {
                        DestinationIndex = 0,
                        FromLeftDataSource = true,
                        IsStart = true,
                        SourceIndex = 0
                    };
                    m_outputColumns.Add(leftOutputColumn);
                    AddStarColumn(result, leftDataSource.Columns, configurator.LeftDataSourceAlias);

                    // Right columns begin after all left columns, so a left table of 3 columns
                    // puts the right side at index 3.
                    var rightOutputColumn = new OutputColumn
                    {
                        DestinationIndex = leftDataSource.Columns.Count,
                        FromLeftDataSource = false,
                        IsStart = true,
                        SourceIndex = 0

                    };
                    m_outputColumns.Add(rightOutputColumn);
                    AddStarColumn(result, rightDataSource.Columns, configurator.RightDataSourceAlias);
                }
                else
                {
                    var destinationIndex = 0;
                    // A plain selector name must start with one of these prefixes; aliases "o" and
                    // "c" give "o." and "c.".
                    var leftAliasPrefix = string.Format(CultureInfo.InvariantCulture, "{0}.", configurator.LeftDataSourceAlias);
                    var rightAliasPrefix = string.Format(CultureInfo.InvariantCulture, "{0}.", configurator.RightDataSourceAlias);

                    foreach (var selector in configurator.Selectors)
                    {
                        var outputColumn = new OutputColumn { DestinationIndex = destinationIndex };
                        // Only JoinExpression selectors are accepted as expressions. They take
                        // their side from DataSourceType, and their column name and type from the
                        // selector.
                        if (selector.Expression != null)
                        {
                            if (selector.Expression is JoinExpression)
                            {
                                var joinExpression = selector.Expression as JoinExpression;
                                outputColumn.FromLeftDataSource = joinExpression.DataSourceType == JoinDataSource.Left;
                                outputColumn.JoinExpression = joinExpression;
                                outputColumn.IsStart = false;
                                m_outputColumns.Add(outputColumn);
                                result.Columns.Add(new SimpleDataColumn(selector.ColumnName, selector.Type));
                                destinationIndex++;
                            }
                            else
                            {
                                throw new ArgumentException("Can't use expression in join evaluator.");
                            }
                        }
                        else
                        {
                            var columnName = selector.ColumnName;
                            SimpleDataColumnCollection sourceColumns;

                            // The left prefix is checked first, so when both aliases are equal a
                            // name resolves to the left source.
                            if (columnName.StartsWith(leftAliasPrefix, StringComparison.Ordinal))
                            {
                                outputColumn.FromLeftDataSource = true;
                                sourceColumns = leftDataSource.Columns;
                                columnName = columnName.Remove(0, leftAliasPrefix.Length);
                            }
                            else if (columnName.StartsWith(rightAliasPrefix, StringComparison.Ordinal))
                            {
                                outputColumn.FromLeftDataSource = false;
                                sourceColumns = rightDataSource.Columns;
                                columnName = columnName.Remove(0, rightAliasPrefix.Length);
                            }
                            else
                            {
                                throw new ArgumentException("Can't resolve column [" + columnName +
                                                            "] between aliases [" + configurator.LeftDataSourceAlias +
                                                            "] and [" + configurator.RightDataSourceAlias + "]");
                            }

                            // "o.*" expands to all columns of that side under their bare names and
                            // moves the destination past them, by 4 for a 4-column source.
                            if (columnName == "*")
                            {
                                outputColumn.IsStart = true;

                                AddStarColumn(result, sourceColumns, null);
                                m_outputColumns.Add(outputColumn);
                                destinationIndex += +sourceColumns.Count;
                            }
                            else
                            {
                                outputColumn.IsStart = false;
                                // A missing column raises InvalidDataException naming the selector
                                // as written, prefix included.
                                outputColumn.SourceIndex = sourceColumns.GetColumnIndexByName(columnName);
                                if (outputColumn.SourceIndex < 0)
                                {
                                    throw new InvalidDataException("Column [" + selector.ColumnName +
                                                                   "] not found in data source.");

                                }

                                var sourceColumn = sourceColumns[outputColumn.SourceIndex];

                                // NewColumnName is used when set; otherwise the output name is the
                                // alias plus the column name, so selector "c.Name" gives "c.Name".
                                var newColumnName = selector.NewColumnName
                                                    ?? string.Format(CultureInfo.InvariantCulture, "{0}.{1}",
                                                        outputColumn.FromLeftDataSource
                                                            ? configurator.LeftDataSourceAlias
                                                            : configurator.RightDataSourceAlias, sourceColumn.Name);

                                result.Columns.Add(new SimpleDataColumn(newColumnName, sourceColumn.Type));
                                m_outputColumns.Add(outputColumn);
                                destinationIndex++;
                            }
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Describes one key pair: where each side's column is, its type, and the common type both
        /// sides are converted to.
        /// </summary>
        private struct KeyColumn
        {
            public int LeftColumnIndex { get; set; }

            public int RightColumnIndex { get; set; }

            public ColumnType LeftColumnType { get; set; }

            public ColumnType RightColumnType { get; set; }

            public ColumnType CommonColumnType { get; set; }
        }

        /// <summary>
        /// Compares keys by value. Byte arrays go through TypeHelper.CompareByteArray because their
        /// own Equals compares references.
        /// </summary>
        private class KeyEqualityComparer : IEqualityComparer<object[]>
        {
            public bool Equals(object[] x, object[] y)
            {
                var index = 0;
                foreach (var xValue in x)
                {
                    var byteArray = xValue as byte[];
                    if (byteArray != null)
                    {
                        if (TypeHelper.CompareByteArray(byteArray, y[index] as byte[]) != 0)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (!xValue.Equals(y[index]))
                            return false;
                    }

                    index++;
                }

                return true;
            }

            /// <summary>
            /// XORs the hash of every key value. A byte array hashes by its length and its first
            /// four bytes at most, so equal contents give equal hashes.
            /// </summary>
            public int GetHashCode(object[] obj)
            {
                var hashCode = 0;

                foreach (var value in obj)
                {
                    var byteArray = value as byte[];
                    if (byteArray != null)
                    {
                        var hash = byteArray.Length;
                        var limit = Math.Min(byteArray.Length, 4);

                        for (var i = 0; i < limit; i++)
                        {
                            // Byte i is shifted into byte position i of the int, so bytes {1, 2}
                            // give 2 ^ 1 ^ (2 << 8) = 515.
                            hash = hash ^ ((int)byteArray[i] << i * 8);
                        }

                        hashCode ^= hash;
                    }
                    else
                    {
                        hashCode ^= value.GetHashCode();
                    }
                }

                return hashCode;
            }
        }

        /// <summary>
        /// Maps one output entry to its source: the side, a column index or expression, and where
        /// it lands in the result. IsStart marks an entry that copies a whole source row.
        /// </summary>
        private struct OutputColumn
        {
            public bool FromLeftDataSource { get; set; }

            public int SourceIndex { get; set; }

            public bool IsStart { get; set; }

            public JoinExpression JoinExpression { get; set; }

            public int DestinationIndex { get; set; }
        }
    }
}

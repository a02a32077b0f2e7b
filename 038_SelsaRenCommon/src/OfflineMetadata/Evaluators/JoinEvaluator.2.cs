/*
 * Joins the rows of two evaluated tables on one or more key columns and builds a new table from
 * the matched rows. GetResult evaluates both sources first and then creates a JoinHelper. The
 * helper lays out the output columns, checks that every key column name exists, and fixes a common
 * type for each key pair; all of this must be done before any row is produced. Keys from both
 * sides are compared by KeyEqualityComparer, which compares byte arrays by their content. An inner
 * join keeps only matching pairs, while any other join type keeps every left row and pairs an
 * unmatched one with a blank right row.
 */
using SelsaRen.Common.OfflineMetadata.Expressions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Properties;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Evaluators
{
	/// <summary>
	/// Both inputs are evaluators, so a join can feed another join, and an OfflineDataTable can be
	/// passed in directly because it is itself an Evaluator.
	/// </summary>
	public class JoinEvaluator : Evaluator
	{
		private readonly IEvaluate m_leftSource;
		private readonly IEvaluate m_rightSource;
		private readonly JoinConfigurator m_configurator;

		public JoinEvaluator(IEvaluate leftSource, IEvaluate rightSource, JoinConfigurator configurator)
		{
			m_leftSource = leftSource;
			m_rightSource = rightSource;
			m_configurator = configurator;
		}

		public override OfflineDataTable GetResult()
		{
			// Both sources are evaluated again on every call, and each call returns a new result
			// table owned by a new helper.
			var leftDataSource = m_leftSource.GetResult();
			var rightDataSource = m_rightSource.GetResult();

			var helper = new JoinHelper(leftDataSource, rightDataSource, m_configurator);
			IEnumerable<SimpleDataRow> joinResult;

			// Enumerable.Join emits one row per matching left/right pair and drops left rows that
			// have no match.
			if (m_configurator.JoinType == JoinType.Inner)
			{
				joinResult = leftDataSource.Rows.Join(
					rightDataSource.Rows,
					helper.GetLeftKey,
					helper.GetRightKey,
					helper.GetRow,
					JoinHelper.GetComparer());
			}
			else
			{
				// GroupJoin yields each left row with its group of matching right rows, which may
				// be empty. GetRows turns each group into one output row per match, or a single
				// row when the group is empty, so the order of the left rows is kept.
				joinResult = leftDataSource.Rows
					.GroupJoin(rightDataSource.Rows,
						helper.GetLeftKey,
						helper.GetRightKey,
						(row, joinedRow) => new JoinedRow(row, joinedRow),
						JoinHelper.GetComparer())
					.SelectMany(helper.GetRows);
			}

			helper.Result.Rows.AddRange(joinResult);

			return helper.Result;
		}

		/// <summary>
		/// Pairs a left key column with a right key column by index and type; CommonColumnType is
		/// the type both values are converted to before comparison.
		/// </summary>
		private struct KeyColumn
		{
			private int m_leftColumnIndex;
			private int m_rightColumnIndex;
			private ColumnType m_leftColumnType;
			private ColumnType m_rightColumnType;
			private ColumnType m_commonColumnType;

			public int LeftColumnIndex
			{
				get
				{
					return m_leftColumnIndex;
				}

				set
				{
					m_leftColumnIndex = value;
				}
			}

			public int RightColumnIndex
			{
				get
				{
					return m_rightColumnIndex;
				}

				set
				{
					m_rightColumnIndex = value;
				}
			}

			public ColumnType LeftColumnType
			{
				get
				{
					return m_leftColumnType;
				}

				set
				{
					m_leftColumnType = value;
				}
			}

			public ColumnType RightColumnType
			{
				get
				{
					return m_rightColumnType;
				}

				set
				{
					m_rightColumnType = value;
				}
			}

			public ColumnType CommonColumnType
			{
				get
				{
					return m_commonColumnType;
				}

				set
				{
					m_commonColumnType = value;
				}
			}
		}

		/// <summary>
		/// Maps one output slot to its source. When IsStart is set, the whole source row is copied
		/// starting at DestinationIndex; otherwise one value is taken from JoinExpression if it is
		/// set, or from SourceIndex.
		/// </summary>
		private struct OutputColumn
		{
			private bool m_fromLeftDataSource;
			private int m_sourceIndex;
			private bool m_isStart;
			private JoinExpression m_joinExpression;
			private int m_destinationIndex;

			public bool FromLeftDataSource
			{
				get
				{
					return m_fromLeftDataSource;
				}

				set
				{
					m_fromLeftDataSource = value;
				}
			}

			public int SourceIndex
			{
				get
				{
					return m_sourceIndex;
				}

				set
				{
					m_sourceIndex = value;
				}
			}

			public bool IsStart
			{
				get
				{
					return m_isStart;
				}

				set
				{
					m_isStart = value;
				}
			}

			public JoinExpression JoinExpression
			{
				get
				{
					return m_joinExpression;
				}

				set
				{
					m_joinExpression = value;
				}
			}

			public int DestinationIndex
			{
				get
				{
					return m_destinationIndex;
				}

				set
				{
					m_destinationIndex = value;
				}
			}
		}

		/// <summary>
		/// Holds one left row with the right rows that GroupJoin matched to it; the sequence is
		/// empty when nothing matched.
		/// </summary>
		private struct JoinedRow
		{
			private readonly SimpleDataRow m_row;
			private readonly IEnumerable<SimpleDataRow> m_joinedRows;

			public JoinedRow(SimpleDataRow row, IEnumerable<SimpleDataRow> joinedRows)
			{
				m_row = row;
				m_joinedRows = joinedRows;
			}

			public SimpleDataRow Row
			{
				get
				{
					return m_row;
				}
			}

			public IEnumerable<SimpleDataRow> JoinedRows
			{
				get
				{
					return m_joinedRows;
				}
			}
		}

		/// <summary>
		/// Holds the key layout and output layout for one join; both lists are filled in the
		/// constructor and only read while rows are built.
		/// </summary>
		private class JoinHelper
		{
			private readonly List<KeyColumn> m_keysColumns = new List<KeyColumn>();

			private readonly List<OutputColumn> m_outputColumns = new List<OutputColumn>();

			private readonly OfflineDataTable m_result;

			private readonly OfflineDataTable m_rightTable;

			internal JoinHelper(OfflineDataTable leftTable, OfflineDataTable rightTable, JoinConfigurator configurator)
			{
				// The output layout is built first, so an invalid selector throws before any key
				// name is checked.
				m_result = InitializeOutputColumns(leftTable, rightTable, configurator);
				m_rightTable = rightTable;
				// Each pair maps a left column name (Key) to a right column name (Value); a name
				// missing on either side throws ArgumentException.
				foreach (var pair in configurator.Keys)
				{
					var key = new KeyColumn
					{
						LeftColumnIndex = leftTable.Columns.GetColumnIndexByName(pair.Key)
					};
					if (key.LeftColumnIndex < 0)
					{
						throw new ArgumentException(
							string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.NotFoundColumnInLeftDS, pair.Key));
					}

					key.LeftColumnType = leftTable.Columns[key.LeftColumnIndex].Type;
					key.RightColumnIndex = rightTable.Columns.GetColumnIndexByName(pair.Value);
					if (key.RightColumnIndex < 0)
					{
						throw new ArgumentException(
							string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.NotFoundColumnInRightDS, pair.Value));
					}

					key.RightColumnType = rightTable.Columns[key.RightColumnIndex].Type;

					AddKeyColumn(key);
				}
			}

			public OfflineDataTable Result
			{
				get
				{
					return m_result;
				}
			}

			internal static IEqualityComparer<object[]> GetComparer()
			{
				return new KeyEqualityComparer();
			}

			/// <summary>
			/// Builds the key in m_keysColumns order and converts each value to the pair's common
			/// type, so keys from columns of different types can compare equal. GetRightKey must
			/// keep the same order and length, because KeyEqualityComparer compares the two arrays
			/// by position.
			/// </summary>
			internal object[] GetLeftKey(SimpleDataRow row)
			{
				var result = new object[m_keysColumns.Count];
				var i = 0;
				foreach (var column in m_keysColumns)
				{
					result[i] = TypeHelper.ConvertValue(row[column.LeftColumnIndex], column.LeftColumnType, column.CommonColumnType);
					++i;
				}

				return result;
			}

			internal object[] GetRightKey(SimpleDataRow row)
			{
				var result = new object[m_keysColumns.Count];
				var i = 0;
				foreach (var column in m_keysColumns)
				{
					result[i] = TypeHelper.ConvertValue(row[column.RightColumnIndex], column.RightColumnType, column.CommonColumnType);
					++i;
				}

				return result;
			}

			internal SimpleDataRow GetRow(SimpleDataRow leftRow, SimpleDataRow rightRow)
			{
				var row = Result.NewRow();
				FillRow(row, leftRow, rightRow);

				return row;
			}

			/// <summary>
			/// A left row that matches two right rows gives two output rows. A left row that
			/// matches none gives one row, whose right-side values come from an empty right row.
			/// </summary>
			internal IEnumerable<SimpleDataRow> GetRows(JoinedRow joinedRow)
			{
				var rows = new List<SimpleDataRow>();
				foreach (var rightRow in joinedRow.JoinedRows)
				{
					var row = Result.NewRow();
					FillRow(row, joinedRow.Row, rightRow);
					rows.Add(row);
				}

				if (rows.Count == 0)
				{
					var row = Result.NewRow();
					FillRow(row, joinedRow.Row, m_rightTable.NewRow());
					rows.Add(row);
				}

				return rows;
			}

			/// <summary>
			/// With a prefix, a column "id" under prefix "a" becomes "a.id"; a null prefix keeps
			/// the source names.
			/// </summary>
			private static void AddStarColumn(
				OfflineDataTable table, IEnumerable<SimpleDataColumn> columns, string prefix)
			{
				foreach (var column in columns)
				{
					var name = prefix == null ? column.Name : string.Format(CultureInfo.InvariantCulture, "{0}.{1}", prefix, column.Name);
					table.Columns.Add(new SimpleDataColumn(name, column.Type));
				}
			}

			private void AddKeyColumn(KeyColumn keyColumn)
			{
				// keyColumn is a struct copy, so the common type is set on that copy before it is
				// added, and the list stores the completed key.
				keyColumn.CommonColumnType = TypeHelper.GetCommonType(keyColumn.LeftColumnType, keyColumn.RightColumnType);
				m_keysColumns.Add(keyColumn);
			}

			private OfflineDataTable InitializeOutputColumns(
				OfflineDataTable leftDataSource, OfflineDataTable rightDataSource, JoinConfigurator configurator)
			{
				var result = new OfflineDataTable();
				// Without selectors, the output is every left column followed by every right
				// column. For example, a left table with 3 columns places the right block at
				// destination 3, and two star entries cover all the columns.
				if (configurator.Selectors == null)
				{
					var col = new OutputColumn
					{
						DestinationIndex = 0,
						FromLeftDataSource = true,
						IsStart = true,
						SourceIndex = 0,
					};
					m_outputColumns.Add(col);

					AddStarColumn(result, leftDataSource.Columns, configurator.LeftDataSourceAlias);

					col = new OutputColumn
					{
						DestinationIndex = leftDataSource.Columns.Count,
						FromLeftDataSource = false,
						IsStart = true,
						SourceIndex = 0
					};
					m_outputColumns.Add(col);

					AddStarColumn(result, rightDataSource.Columns, configurator.RightDataSourceAlias);
				}
				else
				{
					var index = 0;
					// A column selector must start with "alias." (ordinal, so case-sensitive) to
					// be resolved, and the left alias is tested first.
					var leftAlias = string.Format(CultureInfo.InvariantCulture, "{0}.", configurator.LeftDataSourceAlias);
					var rightAlias = string.Format(CultureInfo.InvariantCulture, "{0}.", configurator.RightDataSourceAlias);

					foreach (var columnSelector in configurator.Selectors)
					{
						var col = new OutputColumn
						{
							DestinationIndex = index
						};

						// An expression selector must be a JoinExpression. Its DataSourceType
						// chooses which row it is evaluated against, and the output column takes
						// the selector's name and type.
						if (columnSelector.Expression != null)
						{
							if (columnSelector.Expression is JoinExpression)
							{
								var joinExpression = columnSelector.Expression as JoinExpression;
								col.FromLeftDataSource = joinExpression.DataSourceType == JoinDataSource.Left;
								col.JoinExpression = joinExpression;
								col.IsStart = false;
								m_outputColumns.Add(col);
								result.Columns.Add(new SimpleDataColumn(columnSelector.ColumnName, columnSelector.Type));
								++index;
							}
							else
							{
								throw new ArgumentException(Resources.CantUseExpressionInJoin);
							}
						}
						else
						{
							string name = columnSelector.ColumnName;
							SimpleDataColumnCollection columnCollection;
							if (name.StartsWith(leftAlias, StringComparison.Ordinal))
							{
								col.FromLeftDataSource = true;
								columnCollection = leftDataSource.Columns;
								name = name.Remove(0, leftAlias.Length);
							}
							else if (name.StartsWith(rightAlias, StringComparison.Ordinal))
							{
								col.FromLeftDataSource = false;
								columnCollection = rightDataSource.Columns;
								name = name.Remove(0, rightAlias.Length);
							}
							else
							{
								throw new ArgumentException(string.Format(
									System.Globalization.CultureInfo.InvariantCulture,
									Resources.CantResolveColumnInJoin,
									name,
									configurator.LeftDataSourceAlias,
									configurator.RightDataSourceAlias));
							}

							// "a.*" adds the source columns under their bare names and advances
							// index by the column count, so later selectors are placed after that
							// block.
							if (name == "*")
							{
								col.IsStart = true;

								AddStarColumn(result, columnCollection, null);
								m_outputColumns.Add(col);
								index += columnCollection.Count;
							}
							else
							{
								col.IsStart = false;
								// For example, "b.id" with right alias "b" is stripped to "id" and
								// looked up in the right columns; an unknown name throws
								// InvalidDataException naming the full selector.
								col.SourceIndex = columnCollection.GetColumnIndexByName(name);
								if (col.SourceIndex < 0)
								{
									throw new System.IO.InvalidDataException(
										string.Format(
											System.Globalization.CultureInfo.InvariantCulture,
											Resources.ColumnNotFound,
											columnSelector.ColumnName));
								}

								var column = columnCollection[col.SourceIndex];

								// Without NewColumnName, the output name is the side's alias, a
								// dot and the source column name.
								var columnName = columnSelector.NewColumnName;
								if (columnName == null)
								{
									columnName = string.Format(
										System.Globalization.CultureInfo.InvariantCulture,
										"{0}.{1}",
										col.FromLeftDataSource ? configurator.LeftDataSourceAlias : configurator.RightDataSourceAlias,
										column.Name);
								}

								result.Columns.Add(new SimpleDataColumn(columnName, column.Type));
								m_outputColumns.Add(col);
								++index;
							}
						}
					}
				}

				return result;
			}

			/// <summary>
			/// Walks the output columns in layout order and reads each one from the left or the
			/// right row; a null source row leaves its slots unset.
			/// </summary>
			private void FillRow(SimpleDataRow resultRow, SimpleDataRow leftRow, SimpleDataRow rightRow)
			{
				foreach (var column in m_outputColumns)
				{
					var row = column.FromLeftDataSource ? leftRow : rightRow;
					if (column.IsStart)
					{
						row?.ItemArray.CopyTo(resultRow.ItemArray, column.DestinationIndex);
					}
					else
					{
						if (row != null)
						{
							if (column.JoinExpression != null)
							{
								resultRow[column.DestinationIndex] = column.JoinExpression.Evaluate(row);
							}
							else
							{
								resultRow[column.DestinationIndex] = row[column.SourceIndex];
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Compares keys position by position: byte arrays by content through
		/// TypeHelper.CompareByteArray, other values with Equals. Both arrays come from GetLeftKey
		/// or GetRightKey, so their lengths match.
		/// </summary>
		private class KeyEqualityComparer : IEqualityComparer<object[]>
		{
			public bool Equals(object[] x, object[] y)
			{
				var i = 0;
				foreach (var value1 in x)
				{
					var array = value1 as byte[];
					if (array != null)
					{
						if (TypeHelper.CompareByteArray(array, y[i] as byte[]) != 0)
						{
							return false;
						}
					}
					else if (!value1.Equals(y[i]))
					{
						return false;
					}

					++i;
				}

				return true;
			}

			/// <summary>
			/// The hash must agree with content equality of byte arrays, so it uses the array
			/// length and up to the first four bytes, never the array reference. For {1, 2}: 2 ^ 1
			/// = 3, then 3 ^ (2 &lt;&lt; 8) = 515. The hashes of all key parts are combined with
			/// XOR.
			/// </summary>
			public int GetHashCode(object[] obj)
			{
				var result = 0;
				foreach (var value in obj)
				{
					if (value is byte[] byteArray)
					{
						var hashCode = byteArray.Length;
						for (var j = 0; j < Math.Min(byteArray.Length, 4); ++j)
						{
							hashCode = hashCode ^ byteArray[j] << (j * 8);
						}

						result ^= hashCode;
					}
					else
					{
						result ^= value.GetHashCode();
					}
				}

				return result;
			}
		}
	}
}

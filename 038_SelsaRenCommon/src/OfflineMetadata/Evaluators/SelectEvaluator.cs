/*
 * Projects a source table into a new table described by a sequence of ColumnSelectors. GetResult
 * walks the selectors once and adds an output column plus a matching OutputColumn entry for each,
 * so entry i always describes column i. RowProcessor then builds each output row from one source
 * row, either by evaluating the entry's Expression or by copying the source value at its
 * SourceIndex.
 */
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Internal;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.OfflineMetadata.Evaluators
{
	public class SelectEvaluator : Evaluator
	{
		/// <summary>
		/// A computed column when Expression is set; otherwise a copy of the source column at
		/// SourceIndex.
		/// </summary>
		private struct OutputColumn
		{
			public int SourceIndex { get; set; }

			public Expression Expression { get; set; }
		}

		private class RowProcessor
		{
			private readonly List<OutputColumn> m_outputColumns;

			private readonly OfflineDataTable m_result;

			public RowProcessor(OfflineDataTable result, List<OutputColumn> outputColumns)
			{
				m_outputColumns = outputColumns;
				m_result = result;
			}

			internal SelsaRen.Common.Scripting.Types.SimpleDataRow GetRow(SelsaRen.Common.Scripting.Types.SimpleDataRow sourceRow)
			{
				SelsaRen.Common.Scripting.Types.SimpleDataRow newRow = m_result.NewRow();
				int columnIndex = 0;
				foreach (OutputColumn outputColumn in m_outputColumns)
				{
					if (outputColumn.Expression != null)
					{
						newRow[columnIndex] = outputColumn.Expression.Evaluate(sourceRow);
					}
					else
					{
						newRow[columnIndex] = sourceRow[outputColumn.SourceIndex];
					}
					columnIndex++;
				}
				return newRow;
			}
		}

		private readonly IEnumerable<ColumnSelector> m_selectors;

		private readonly IEvaluate m_source;

		public SelectEvaluator(IEvaluate source, IEnumerable<ColumnSelector> selectors)
		{
			m_source = source;
			m_selectors = selectors;
		}

		public SelectEvaluator(IEvaluate source, params ColumnSelector[] selectors)
			: this(source, (IEnumerable<ColumnSelector>)selectors)
		{
		}

		public override OfflineDataTable GetResult()
		{
			SelsaRen.Common.OfflineMetadata.Internal.OfflineDataTable result = m_source.GetResult();
			SelsaRen.Common.OfflineMetadata.Internal.OfflineDataTable offlineDataTable = new SelsaRen.Common.OfflineMetadata.Internal.OfflineDataTable();
			List<OutputColumn> outputColumns = new List<OutputColumn>();
			RowProcessor rowProcessor;
			IEnumerable<SelsaRen.Common.Scripting.Types.SimpleDataRow> rows;
			foreach (ColumnSelector selector in m_selectors)
			{
				OutputColumn item = default(OutputColumn);
				if (selector.Expression == null)
				{
					string columnName = selector.ColumnName;
					// "*" expands to every source column in source order, keeping its name and
					// type. The continue skips the shared Add below, because each expanded column
					// has already been added; over a source of (Id, Name) it yields SourceIndex 0
					// and 1.
					if (columnName == "*")
					{
						foreach (SelsaRen.Common.Scripting.Types.SimpleDataColumn column in result.Columns)
						{
							offlineDataTable.Columns.Add(new SelsaRen.Common.Scripting.Types.SimpleDataColumn(column.Name, column.Type));
							item = default(OutputColumn);
							item.SourceIndex = result.Columns.GetColumnIndexByName(column.Name);
							outputColumns.Add(item);
						}
						continue;
					}
					item.SourceIndex = result.Columns.GetColumnIndexByName(columnName);
					// A negative index means no source column has that name, so the selection
					// fails with ArgumentException.
					if (item.SourceIndex < 0)
					{
						throw new ArgumentException("Column [" + columnName + "] not found in data source.");
					}
					// A non-empty NewColumnName renames the output column, but its type still
					// comes from the source column.
					if (!string.IsNullOrEmpty(selector.NewColumnName))
					{
						columnName = selector.NewColumnName;
					}
					offlineDataTable.Columns.Add(new SelsaRen.Common.Scripting.Types.SimpleDataColumn(columnName, result.Columns[item.SourceIndex].Type));
				}
				else
				{
					// Computed columns take their name and type from the selector, not from the
					// source table.
					item.Expression = selector.Expression;
					offlineDataTable.Columns.Add(new SelsaRen.Common.Scripting.Types.SimpleDataColumn(selector.ColumnName, selector.Type));
				}
				outputColumns.Add(item);
			}
			rowProcessor = new RowProcessor(offlineDataTable, outputColumns);
			rows = result.Rows.Select(rowProcessor.GetRow);
			offlineDataTable.Rows.AddRange(rows);
			return offlineDataTable;
		}
	}
}

/*
 * Sorts the table returned by a source evaluator by the columns listed in an OrderByConfigurator,
 * and returns the rows in a new table with the same columns. OrderByHelper turns each order
 * expression into a column index and a comparer, and inverts that comparer for descending keys.
 * GetResult then runs LINQ OrderBy with the helper as both key selector and comparer. With one
 * expression the key is a single column value; with several it is an array of values.
 */
using SelsaRen.Common.OfflineMetadata.Internal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.OfflineMetadata.Evaluators
{
	public class OrderByEvaluator : Evaluator
	{
		/// <summary>
		/// Reverses a comparer by passing it the arguments swapped: if the inner comparer puts 3
		/// before 5, this one puts 5 before 3.
		/// </summary>
		private class InvertComparer : IComparer
		{
			private readonly IComparer m_comparer;

			public InvertComparer(IComparer comparer)
			{
				m_comparer = comparer;
			}

			public int Compare(object x, object y)
			{
				return m_comparer.Compare(y, x);
			}
		}

		private class OrderByHelper : IComparer<object[]>, IComparer<object>
		{
			private readonly IComparer[] m_comparers;

			private readonly int[] m_indexes;

			internal OrderByHelper(OrderByConfigurator configurator, OfflineDataTable table)
			{
				m_indexes = new int[configurator.OrderByExpressions.Count];
				m_comparers = new IComparer[configurator.OrderByExpressions.Count];
				// Slot i of m_indexes and m_comparers belongs to expression i, which keeps the key
				// arrays from GetKeys aligned with the comparers.
				for (int i = 0; i < configurator.OrderByExpressions.Count; i++)
				{
					m_indexes[i] = table.Columns.GetColumnIndexByName(configurator.OrderByExpressions[i].ColumnName);
					IComparer comparer;
					if (!configurator.OrderByExpressions[i].OrdinalCompare)
					{
						comparer = SelsaRen.Common.Scripting.Types.TypeHelper.GetComparer(table.Columns[m_indexes[i]].Type, table.Columns[m_indexes[i]].Type, table.Columns[m_indexes[i]].Type);
					}
					else
					{
						comparer = SelsaRen.Common.Scripting.Types.TypeHelper.GetStringComparer(table.Columns[m_indexes[i]].Type, table.Columns[m_indexes[i]].Type, StringComparer.Ordinal);
					}
					if (!configurator.OrderByExpressions[i].IsAscending)
					{
						comparer = new InvertComparer(comparer);
					}
					m_comparers[i] = comparer;
				}
			}

			public int Compare(object[] x, object[] y)
			{
				for (int i = 0; i < m_comparers.Length; i++)
				{
					// Keys are compared in expression order and the first non-zero result wins.
					// Example with A ascending and B descending: rows (1, 5) and (1, 7) tie on A,
					// and the inverted comparer then puts (1, 7) first.
					int comparer = m_comparers[i].Compare(x[i], y[i]);
					if (comparer != 0)
					{
						return comparer;
					}
				}
				return 0;
			}

			public int Compare(object x, object y)
			{
				for (int i = 0; i < m_comparers.Length; i++)
				{
					int comparer = m_comparers[i].Compare(x, y);
					if (comparer != 0)
					{
						return comparer;
					}
				}
				return 0;
			}

			internal object GetKey(SelsaRen.Common.Scripting.Types.SimpleDataRow row)
			{
				return row[m_indexes[0]];
			}

			internal object[] GetKeys(SelsaRen.Common.Scripting.Types.SimpleDataRow row)
			{
				object[] keys = new object[m_indexes.Length];
				for (int i = 0; i < m_indexes.Length; i++)
				{
					keys[i] = row[m_indexes[i]];
				}
				return keys;
			}
		}

		private readonly OrderByConfigurator m_configurator;

		private readonly IEvaluate m_source;

		public OrderByEvaluator(IEvaluate source, OrderByConfigurator configurator)
		{
			m_source = source;
			m_configurator = configurator;
		}

		public override OfflineDataTable GetResult()
		{
			SelsaRen.Common.OfflineMetadata.Internal.OfflineDataTable result = m_source.GetResult();
			SelsaRen.Common.OfflineMetadata.Internal.OfflineDataTable sorted = new SelsaRen.Common.OfflineMetadata.Internal.OfflineDataTable();
			sorted.Columns.AddRange(result.Columns);
			OrderByHelper orderByHelper = new OrderByHelper(m_configurator, result);
			// OrderBy is a stable sort, so rows with equal keys keep their source order.
			IEnumerable<SelsaRen.Common.Scripting.Types.SimpleDataRow> rows = ((m_configurator.OrderByExpressions.Count <= 1) ? result.Rows.OrderBy(orderByHelper.GetKey, orderByHelper) : result.Rows.OrderBy(orderByHelper.GetKeys, orderByHelper));
			sorted.Rows.Clear();
			sorted.Rows.AddRange(rows);
			return sorted;
		}
	}
}

/*
 * Appends the rows of a second table after those of a first, once both are shown to have the same
 * number of columns and the same type at each position. The result takes its columns from the
 * first table, and duplicate rows stay, since Concat does not remove them.
 */
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Properties;
using System;
using System.Linq;

namespace SelsaRen.Common.OfflineMetadata.Evaluators
{
	public class UnionEvaluator : Evaluator
	{
		private readonly IEvaluate m_firstDataSource;
		private readonly IEvaluate m_secondDataSource;

		public UnionEvaluator(IEvaluate firstDataSource, IEvaluate secondDataSource)
		{
			m_firstDataSource = firstDataSource;
			m_secondDataSource = secondDataSource;
		}

		public override OfflineDataTable GetResult()
		{
			var firstTable = m_firstDataSource.GetResult();
			var secondTable = m_secondDataSource.GetResult();
			if (firstTable.Columns.Count != secondTable.Columns.Count)
			{
				throw new ArgumentException(Resources.CouldntUnionTableWithDifferentColumnsCount);
			}

			for (var i = 0; i < firstTable.Columns.Count; i++)
			{
				if (firstTable.Columns[i].Type != secondTable.Columns[i].Type)
				{
					// The column name is passed as the exception's parameter name.
					throw new ArgumentException(Resources.CouldntUnionTableWithDifferentColumnType, firstTable.Columns[i].Name);
				}
			}

			var result = new OfflineDataTable();
			result.Columns.AddRange(firstTable.Columns);
			var newRows = firstTable.Rows.Concat(secondTable.Rows);
			result.Rows.AddRange(newRows);

			return result;
		}
	}
}

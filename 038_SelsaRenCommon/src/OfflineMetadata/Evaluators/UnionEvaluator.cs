/*
 * Stacks the rows of two source tables, all of the first followed by all of the second, and keeps
 * duplicates. Both tables must have the same column count and the same type at each position. The
 * result takes its column names from the first table; names are never compared.
 */
using SelsaRen.Common.OfflineMetadata.Internal;
using System;
using System.Collections.Generic;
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
			SelsaRen.Common.OfflineMetadata.Internal.OfflineDataTable result = m_firstDataSource.GetResult();
			SelsaRen.Common.OfflineMetadata.Internal.OfflineDataTable result2 = m_secondDataSource.GetResult();
			if (result.Columns.Count != result2.Columns.Count)
			{
				throw new ArgumentException("Couldn't union table with different columns count.");
			}
			for (int i = 0; i < result.Columns.Count; i++)
			{
				// Types are matched by position, so (Id int, Name string) against (Name string, Id
				// int) fails on column Id.
				if (result.Columns[i].Type != result2.Columns[i].Type)
				{
					throw new ArgumentException("Couldn't union table with different type of column. Column: [" + result.Columns[i].Name + "]");
				}
			}
			SelsaRen.Common.OfflineMetadata.Internal.OfflineDataTable union = new SelsaRen.Common.OfflineMetadata.Internal.OfflineDataTable();
			union.Columns.AddRange(result.Columns);
			IEnumerable<SelsaRen.Common.Scripting.Types.SimpleDataRow> rows = result.Rows.Concat(result2.Rows);
			union.Rows.AddRange(rows);
			return union;
		}
	}
}

/*
 * Keeps the rows of a source table for which the predicate's IsTrue returns true, in their
 * original order, in a new table with the same columns. A null predicate returns the source table
 * itself, unfiltered.
 */
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;
using System;
using System.Linq;

namespace SelsaRen.Common.OfflineMetadata.Evaluators
{
	public class WhereEvaluator : Evaluator
	{
		private readonly Predicate m_predicate;

		private readonly IEvaluate m_source;

		public WhereEvaluator(IEvaluate source, Predicate predicate)
		{
			m_source = source;
			m_predicate = predicate;
		}

		public override OfflineDataTable GetResult()
		{
			OfflineDataTable result = m_source.GetResult();
			if (m_predicate == null)
			{
				return result;
			}
			OfflineDataTable filtered = new OfflineDataTable();
			filtered.Columns.AddRange(result.Columns);
			filtered.Rows.AddRange(result.Rows.Where(m_predicate.IsTrue));
			return filtered;
		}

		private bool IsNeedDelete(SimpleDataRow row)
		{
			return !m_predicate.IsTrue(row);
		}
	}
}

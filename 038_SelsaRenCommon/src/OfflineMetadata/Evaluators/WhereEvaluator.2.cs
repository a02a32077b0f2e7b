/*
 * Filters a source table's rows by a predicate into a new table with the same columns, keeping the
 * source row order.
 */
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;
using System.Linq;

namespace SelsaRen.Common.OfflineMetadata.Evaluators
{
	public class WhereEvaluator : Evaluator
	{
		private readonly IEvaluate m_source;
		private readonly Predicate m_predicate;

		public WhereEvaluator(IEvaluate source, Predicate predicate)
		{
			m_source = source;
			m_predicate = predicate;
		}

		public override OfflineDataTable GetResult()
		{
			var result = m_source.GetResult();
			// With no predicate the source table itself is returned, not a copy.
			if (m_predicate == null)
			{
				return result;
			}

			var clearResult = new OfflineDataTable();
			clearResult.Columns.AddRange(result.Columns);
			// Rows for which IsTrue returns false are dropped.
			var filteredRows = result.Rows.Where(m_predicate.IsTrue);
			clearResult.Rows.AddRange(filteredRows);

			return clearResult;
		}

		private bool IsNeedDelete(SimpleDataRow row)
		{
			return !m_predicate.IsTrue(row);
		}
	}
}

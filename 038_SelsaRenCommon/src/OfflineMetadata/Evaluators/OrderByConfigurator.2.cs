/*
 * Holds the ordered list of sort keys for an OrderByEvaluator, where earlier expressions take
 * precedence. The constructor copies the given sequence into a new list, so later changes to the
 * caller's collection don't reach it.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.OfflineMetadata.Evaluators
{
    public class OrderByConfigurator
    {
        #region Fields

        private readonly List<OrderByExpression> m_orderByExpressions;

        #endregion

        #region Properties

        internal List<OrderByExpression> OrderByExpressions
        {
            get => m_orderByExpressions;
        }

        #endregion

        #region Methods

        public OrderByConfigurator(IEnumerable<OrderByExpression> orderByExpressions)
        {
            m_orderByExpressions = new List<OrderByExpression>(orderByExpressions);
        }

        #endregion
    }
}

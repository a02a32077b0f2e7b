/*
 * Holds the ordering expressions for an order-by step, copied into a new list at construction so
 * later changes to the caller's sequence don't affect it.
 */
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.OfflineMetadata.Evaluators
{
    public class OrderByConfigurator
    {
        public OrderByConfigurator(IEnumerable<OrderByExpression> orderByExpressions)
        {
            OrderByExpressions = orderByExpressions.ToList();
        }

        public OrderByConfigurator(params OrderByExpression[] orderByExpressions)
            : this((IEnumerable<OrderByExpression>)orderByExpressions)
        {
        }

        internal List<OrderByExpression> OrderByExpressions { get; }
    }
}

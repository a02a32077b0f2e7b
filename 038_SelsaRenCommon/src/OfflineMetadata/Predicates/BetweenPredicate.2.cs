using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Predicates
{
    /// <summary>
    /// representation of predicate that check if operand value is between minOperant value and maxOperant value
    /// </summary>
    public class BetweenPredicate : Predicate
    {
        /// <summary>
        /// First predicate for " operand >= minOperand " expression
        /// </summary>
        private readonly ComparisonPredicate m_predicate1;
        /// <summary>
        /// Second predicate for "operand <= maxOperand"
        /// </summary>
        private readonly ComparisonPredicate m_predicate2;

        /// <summary>
        /// Constructor for BetweenPredicate
        /// </summary>
        /// <param name="operand"></param>
        /// <param name="minOperand"></param>
        /// <param name="maxOperand"></param>
        public BetweenPredicate(Expression operand, Expression minOperand, Expression maxOperand)
        {
            // Both bounds are inclusive, so a value equal to the minimum or the maximum counts as
            // between.
            m_predicate1 = new ComparisonPredicate(ComparisonOperator.GreaterOrEquals, operand, minOperand);
            m_predicate2 = new ComparisonPredicate(ComparisonOperator.LessOrEquals, operand, maxOperand);
        }

        /// <summary>
        /// Evaluate BetweenPredicate
        /// </summary>
        /// <param name="sourceRow">row for evaluation</param>
        /// <returns>true if evaluation succeeded</returns>
        public override bool IsTrue(SimpleDataRow sourceRow)
        {
            // The upper bound is evaluated only when the lower bound holds.
            return m_predicate1.IsTrue(sourceRow) && m_predicate2.IsTrue(sourceRow);
        }
    }
}

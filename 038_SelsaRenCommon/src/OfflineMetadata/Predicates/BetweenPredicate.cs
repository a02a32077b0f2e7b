/*
 * Matches rows whose operand lies in the inclusive range from minOperand to maxOperand by pairing
 * a greater-or-equal and a less-or-equal comparison on the same operand expression.
 */
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.Scripting.Types;


namespace SelsaRen.Common.OfflineMetadata.Predicates
{
    public class BetweenPredicate : Predicate
    {
        private readonly ComparisonPredicate m_predicate1;
        private readonly ComparisonPredicate m_predicate2;

        public BetweenPredicate(Expression operand, Expression minOperand, Expression maxOperand)
        {
            m_predicate1 = new ComparisonPredicate(ComparisonOperator.GreaterOrEquals, operand, minOperand);
            m_predicate2 = new ComparisonPredicate(ComparisonOperator.LessOrEquals, operand, maxOperand);
        }
        public override bool IsTrue(SimpleDataRow sourceRow)
        {
            // The && short-circuits, so the upper bound is not checked for rows that fail the
            // lower bound.
            return m_predicate1.IsTrue(sourceRow) && m_predicate2.IsTrue(sourceRow);
        }
    }
}

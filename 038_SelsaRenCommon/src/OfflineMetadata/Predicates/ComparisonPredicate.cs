using System;
using System.Collections;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Predicates
{
    /// <summary>
    /// representation of Comparison predicate
    /// </summary>
    public class ComparisonPredicate : Predicate
    {
        /// <summary>
        /// left operand for predicate
        /// </summary>
        private readonly Expression m_leftOperand;
        /// <summary>
        /// right operand for predicate
        /// </summary>
        private readonly Expression m_rightOperand;
        /// <summary>
        /// comparison type of predicate
        /// </summary>
        private readonly ComparisonOperator m_comparisonOperator;
        /// <summary>
        /// comperer of the evaluator
        /// </summary>
        private IComparer m_comparer;

        /// <summary>
        /// Construct Comparison evaluator
        /// </summary>
        /// <param name="comparisonOperator">operator for comparison</param>
        /// <param name="leftOperand">left operand</param>
        /// <param name="rightOperand">right operand</param>
        public ComparisonPredicate(ComparisonOperator comparisonOperator, Expression leftOperand, Expression
            rightOperand)
        {
            m_comparisonOperator = comparisonOperator;
            m_leftOperand = leftOperand;
            m_rightOperand = rightOperand;
        }

        /// <summary>
        /// Evaluation of comparison predicate
        /// </summary>
        /// <param name="sourceRow">row for evaluation</param>
        /// <returns>true if evaluation success</returns>
        public override bool IsTrue(SimpleDataRow sourceRow)
        {
            if (sourceRow == null)
                throw new ArgumentNullException(nameof(sourceRow), Properties.Resources.CouldntEvaluateOnNullRow);

            object leftValue = m_leftOperand.Evaluate(sourceRow);
            object rightValue = m_rightOperand.Evaluate(sourceRow);

            // The comparer is built from the first row's types and then cached, so later rows
            // whose expression types differ still use that first comparer.
            if (m_comparer == null)
            {
                ColumnType leftType = m_leftOperand.GetExpressionType(sourceRow);
                ColumnType rightType = m_rightOperand.GetExpressionType(sourceRow);
                // Both operands are compared in their common type, which lets values of mixed
                // types, such as int and bigint, be ranked against each other.
                ColumnType commonType = TypeHelper.GetCommonType(leftType, rightType);

                m_comparer = TypeHelper.GetComparer(commonType, leftType, rightType);
            }

            int ret = m_comparer.Compare(leftValue, rightValue);

            switch (m_comparisonOperator)
            {
                case ComparisonOperator.Equals:
                    return (ret == 0);
                case ComparisonOperator.NotEquals:
                    return (ret != 0);
                case ComparisonOperator.Greater:
                    return (ret > 0);
                case ComparisonOperator.Less:
                    return (ret < 0);
                case ComparisonOperator.GreaterOrEquals:
                    return (ret >= 0);
                case ComparisonOperator.LessOrEquals:
                    return (ret <= 0);
            }

            // An operator not handled above makes the predicate false, not an exception.
            return false;
        }
    }
}

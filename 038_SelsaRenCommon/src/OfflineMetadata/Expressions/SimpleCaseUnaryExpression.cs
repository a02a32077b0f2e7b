/*
 * Chooses between two expressions per row by a predicate. True evaluates the first expression and
 * false the second, and only the chosen one is evaluated.
 */
using System;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    /// <summary>
    /// Expression that is simple "case" unary operation.
    /// </summary>
    public class SimpleCaseUnaryExpression : UnaryExpression
    {
        #region Constructors

        public SimpleCaseUnaryExpression(Predicate predicate, Expression ifTrueOperand, Expression elseOperand)
        {
            m_predicate = predicate;
            m_ifTrueOperand = ifTrueOperand;
            m_elseOperand = elseOperand;
        }

        #endregion

        #region Instance Methods

        public override object Evaluate(SimpleDataRow sourceRow)
        {
            if (m_predicate.IsTrue(sourceRow))
                return m_ifTrueOperand.Evaluate(sourceRow);

            return m_elseOperand.Evaluate(sourceRow);
        }

        public override ColumnType GetExpressionType(SimpleDataRow sourceRow)
        {
            // The type always comes from the true branch, even for rows that take the else branch,
            // so an else branch of another type is reported as the true branch's type.
            return m_ifTrueOperand.GetExpressionType(sourceRow);
        }

        #endregion

        #region Fields

        private readonly Predicate m_predicate;
        private readonly Expression m_ifTrueOperand;
        private readonly Expression m_elseOperand;

        #endregion
    }
}

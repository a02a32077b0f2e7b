/*
 * Wraps a delegate that computes a row's value, so any function can sit in an expression tree. The
 * result type is declared at construction and never checked against what the delegate returns.
 */
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    /// <summary>
    /// Expression based on delegates that evaluate function from NameResolutionProvider.
    /// </summary>
    internal class DelegateExpression : Expression
    {
        #region Constants and Fields

        internal delegate object EvaluateMethod(SimpleDataRow sourceRow);

        private readonly EvaluateMethod m_evaluateMethod;
        private readonly ColumnType m_returnedValueType;

        #endregion

        #region Constructors

        internal DelegateExpression(EvaluateMethod evaluateMethod, ColumnType returnedValueType) : base()
        {
            m_evaluateMethod = evaluateMethod;
            m_returnedValueType = returnedValueType;
        }

        #endregion

        #region Instance Methods

        public override object Evaluate(SimpleDataRow sourceRow)
        {
            // Without a delegate the result is plain null, not DBNull, so checks that test only
            // for DBNull, such as IsNullExpression, will not treat it as null.
            if (m_evaluateMethod == null)
            {
                return null;
            }

            return m_evaluateMethod(sourceRow);
        }

        public override ColumnType GetExpressionType(SimpleDataRow sourceRow)
        {
            return m_returnedValueType;
        }

        #endregion
    }
}

/*
 * Defines the expression tree base: every node evaluates itself against a SimpleDataRow and
 * reports the ColumnType it yields for that row. The unary and binary bases only store child
 * expressions, and subclasses decide how to evaluate them.
 */
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Common.OfflineMetadata.Properties;

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    /// <summary>
    /// Both members take the row so that column-based nodes can resolve names and types from it,
    /// while constant nodes ignore it.
    /// </summary>
    public abstract class Expression
    {
		public abstract object Evaluate(SimpleDataRow sourceRow);
		public abstract ColumnType GetExpressionType(SimpleDataRow sourceRow);
    }

    public abstract class UnaryExpression : Expression
    {
        #region Fields

        private Expression m_operand;

        #endregion

        #region Properties

        protected internal Expression Operand
        {
            get { return m_operand; }
            set { m_operand = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Lets subclasses that keep their own child fields, such as CaseExpression and
        /// SimpleCaseUnaryExpression, leave Operand null.
        /// </summary>
        protected UnaryExpression()
        {
        }

        protected UnaryExpression(Expression operand)
        {
            Operand = operand;
        }

        #endregion
    }

    public abstract class BinaryExpression : Expression
    {
        #region Constants and Fields

        private readonly Expression leftOperand;
        private readonly Expression rightOperand;

        #endregion

        #region Properties

        internal Expression LeftOperand
        {
            get { return leftOperand; }
        }

        internal Expression RightOperand
        {
            get { return rightOperand; }
        }

        #endregion

        #region Constructors

        protected BinaryExpression(Expression leftOperand, Expression rightOperand)
        {
            this.leftOperand = leftOperand;
            this.rightOperand = rightOperand;
        }

        #endregion
    }
}

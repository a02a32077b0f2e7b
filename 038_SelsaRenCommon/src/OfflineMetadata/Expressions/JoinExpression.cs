/*
 * Marks an inner expression as reading from the left or right join source. Evaluation and type
 * both pass straight through to the inner expression, and the side is only exposed through
 * DataSourceType.
 */
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    internal class JoinExpression : Expression
    {
        #region Constants and Fields

        /// <summary>
        /// Which join side this expression belongs to. Nothing in this class acts on it.
        /// </summary>
        private readonly JoinDataSource m_dataSourceType;
        private readonly Expression m_expression;

        #endregion

        #region Constructors

        internal JoinExpression(JoinDataSource dataSourceType, Expression expression)
        {
            m_dataSourceType = dataSourceType;
            m_expression = expression;
        }

        #endregion

        #region Properties

        internal JoinDataSource DataSourceType
        {
            get { return m_dataSourceType; }
        }

        #endregion

        #region Instance Methods

        public override object Evaluate(SimpleDataRow sourceRow)
        {
            return m_expression.Evaluate(sourceRow);
        }

        public override ColumnType GetExpressionType(SimpleDataRow sourceRow)
        {
            return m_expression.GetExpressionType(sourceRow);
        }

        #endregion
    }
}

/*
 * Returns a fixed value for every row and ignores the row, which may therefore be null. The
 * ColumnType is worked out once from the value at construction and reported unchanged by
 * GetExpressionType.
 */
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    /// <summary>
    /// Expression that returns const value.
    /// </summary>
    public class ConstExpression : Expression
    {
        #region Constants and Fields

        private readonly object m_value;

        private ColumnType m_valueType;

        #endregion

        #region Constructors

        public ConstExpression(object constOperand)
        {
            m_value = constOperand;
            m_valueType = TypeHelper.GetColumnTypeByValue(constOperand);
        }

        #endregion

        #region Instance Methods

        public override object Evaluate(SimpleDataRow sourceRow)
        {
            return m_value;
        }

        public override ColumnType GetExpressionType(SimpleDataRow sourceRow)
        {
            return m_valueType;
        }

        #endregion
    }
}

/*
 * Replaces DBNull with a default. The operand is evaluated and returned unless it is DBNull, in
 * which case the default expression's value is returned. Static helpers build ColumnSelectors that
 * copy a column into a destination column with that default, either directly or through a
 * JoinExpression that records the join side.
 */
using System;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    internal class IsNullExpression : Expression
    {
        #region Constants and Fields

        private readonly Expression m_defaultValue;
        private readonly Expression m_operand;

        #endregion

        #region Constructors

        internal IsNullExpression(Expression operand, Expression defaultExpression)
        {
            m_operand = operand;
            m_defaultValue = defaultExpression;
        }

        internal IsNullExpression(Expression operand, object defaultValue)
            : this(operand, new ConstExpression(defaultValue))
        {
        }

        #endregion

        #region Instance Methods

        public override object Evaluate(SimpleDataRow sourceRow)
        {
            object operandValue = m_operand.Evaluate(sourceRow);

            // Only DBNull triggers the default, so a plain null from the operand is returned as
            // is. The default is evaluated only when it is needed.
            return operandValue != DBNull.Value ? operandValue : m_defaultValue.Evaluate(sourceRow);
        }

        public override ColumnType GetExpressionType(SimpleDataRow sourceRow)
        {
            // The type reported is the default's, even when the operand's value is returned. A
            // default of another type therefore makes the reported type differ from that of
            // non-null results.
            return m_defaultValue.GetExpressionType(sourceRow);
        }

        internal static ColumnSelector CreateColumnSelector(string columnName, object defaultValue, ColumnType columnType)
        {
            // The destination column takes the source column's name.
            return CreateColumnSelector(columnName, columnName, defaultValue, columnType);
        }

        internal static ColumnSelector CreateColumnSelector(string columnName,
                                                            string destinationColumnName,
                                                            object defaultValue,
                                                            ColumnType columnType)
        {
            return new ColumnSelector(new IsNullExpression(new ColumnExpression(columnName), defaultValue), destinationColumnName,
                                      columnType);
        }

        internal static ColumnSelector CreateJoinColumnSelector(
            JoinDataSource dataSource, string columnName, object defaultValue, ColumnType columnType)
        {
            return CreateJoinColumnSelector(dataSource, columnName, columnName, defaultValue, columnType);
        }

        internal static ColumnSelector CreateJoinColumnSelector(
            JoinDataSource dataSource, string sourceColumn, string destinationColumn, object defaultValue, ColumnType columnType)
        {
            // The join wrapper goes outermost, around the null replacement.
            return new ColumnSelector(new JoinExpression(dataSource, new IsNullExpression(new ColumnExpression(sourceColumn), defaultValue)),
                                      destinationColumn, columnType);
        }

        #endregion
    }
}

/*
 * Evaluates a two-operand arithmetic operation over a row. Both operand expressions are evaluated,
 * and a DBNull from either short-circuits to DBNull. Otherwise the values are widened to double,
 * combined by the chosen operator and converted back to the common type of the two operands.
 * GetExpressionType reports that same common type, taken from the operands' declared types rather
 * than from evaluated values.
 */
using System;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    /// <summary>
    /// Expression that is arithmetic binary operation.
    /// </summary>
    public class ArithmeticBinaryExpression : BinaryExpression
    {
        #region Fields

        private readonly ArithmeticBinaryOperation m_operation;

        #endregion

        #region Constructors

        public ArithmeticBinaryExpression(ArithmeticBinaryOperation operation, Expression leftOperand, Expression rightOperand)
            : base(leftOperand, rightOperand)
        {
            m_operation = operation;
        }

        #endregion

        #region Instance Methods

        public override object Evaluate(SimpleDataRow sourceRow)
        {
            object leftValue = LeftOperand.Evaluate(sourceRow);
            object rightValue = RightOperand.Evaluate(sourceRow);

            // A DBNull on either side makes the whole result DBNull, as in SQL. Both operands are
            // evaluated before this check.
            if (leftValue == DBNull.Value || rightValue == DBNull.Value)
                return DBNull.Value;

            ColumnType leftType = TypeHelper.GetColumnTypeByValue(leftValue);
            ColumnType rightType = TypeHelper.GetColumnTypeByValue(rightValue);
            // The result is converted back to this type at the end. For example, short 3 plus int
            // 4 is computed as 7.0 and then converted from double to the common type of short and
            // int.
            ColumnType commonType = TypeHelper.GetCommonType(leftType, rightType);

            /**
             * ToDouble is called because it can manipulate larger ranges of value. 
             **/
            double left = TypeHelper.GetDoubleValue(leftType, leftValue);
            double right = TypeHelper.GetDoubleValue(rightType, rightValue);

            // An operation value not listed in the switch leaves the result at 0.0, which is then
            // converted like any other result.
            double result = 0.0;
            switch (m_operation)
            {
                case ArithmeticBinaryOperation.Addition:
                    result = left + right;
                    break;
                case ArithmeticBinaryOperation.Subtraction:
                    result = left - right;
                    break;
                case ArithmeticBinaryOperation.Multiplication:
                    result = left*right;
                    break;
                case ArithmeticBinaryOperation.Division:
                    result = left/right;
                    break;
            }

            return TypeHelper.ConvertValue(result, ColumnType.DoubleColumn, commonType);
        }

        public override ColumnType GetExpressionType(SimpleDataRow sourceRow)
        {
            ColumnType commonType = TypeHelper.GetCommonType(LeftOperand.GetExpressionType(sourceRow),
                                                            RightOperand.GetExpressionType(sourceRow));

            return commonType;
        }

        #endregion
    }
}

/*
 * Negates one operand per row, or takes its absolute value. The operand's runtime value picks the
 * numeric branch, and each branch reads the value through the matching TypeHelper getter and
 * returns a result of that type, except negated shorts. DBNull passes through unchanged. Any type
 * outside the six handled ones, such as a byte or bool value, raises ArgumentException.
 */
using System;
using System.Globalization;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Common.OfflineMetadata.Properties;

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    /// <summary>
    /// Expression that is arithmetic unary operation.
    /// </summary>
    public class ArithmeticUnaryExpression : UnaryExpression
    {
        #region Fields

        private readonly ArithmeticUnaryOperation m_operation;

        #endregion

        #region Constructors

        public ArithmeticUnaryExpression(ArithmeticUnaryOperation operation, Expression operand)
            : base(operand)
        {
            m_operation = operation;
        }

        #endregion

        #region Instance Methods

        public override object Evaluate(SimpleDataRow sourceRow)
        {
            object operandValue = Operand.Evaluate(sourceRow);

            if (operandValue == DBNull.Value) return operandValue;

            ColumnType operandType = TypeHelper.GetColumnTypeByValue(operandValue);
            // Only Negative is tested. Every other operation value, Positive included, returns the
            // absolute value, so Positive on -5 yields 5.
            switch (operandType)
            {
                case ColumnType.ShortColumn:
                    short shortValue = TypeHelper.GetShortValue(operandType, operandValue);
                    // Unary minus on a short is computed as int in C#, so this branch returns a
                    // boxed int while Math.Abs returns a short.
                    if (m_operation == ArithmeticUnaryOperation.Negative) return -shortValue;
                    return Math.Abs(shortValue);
                case ColumnType.IntColumn:
                    int intValue = TypeHelper.GetIntValue(operandType, operandValue);
                    if (m_operation == ArithmeticUnaryOperation.Negative) return -intValue;
                    return Math.Abs(intValue);
                case ColumnType.LongColumn:
                    long longValue = TypeHelper.GetLongValue(operandType, operandValue);
                    if (m_operation == ArithmeticUnaryOperation.Negative) return -longValue;
                    return Math.Abs(longValue);
                case ColumnType.DecimalColumn:
                    decimal decimalValue = TypeHelper.GetDecimalValue(operandType, operandValue);
                    if (m_operation == ArithmeticUnaryOperation.Negative) return -decimalValue;
                    return Math.Abs(decimalValue);
                case ColumnType.FloatColumn:
                    float singleValue = TypeHelper.GetFloatValue(operandType, operandValue);
                    if (m_operation == ArithmeticUnaryOperation.Negative) return -singleValue;
                    return Math.Abs(singleValue);
                case ColumnType.DoubleColumn:
                    double doubleValue = TypeHelper.GetDoubleValue(operandType, operandValue);
                    if (m_operation == ArithmeticUnaryOperation.Negative) return -doubleValue;
                    return Math.Abs(doubleValue);
                default:
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                                                              Resources.CouldntEvaluateUnaryArithmeticExpression, operandType));
            }
        }

        /// <summary>
        /// The declared type is the operand's. It matches the evaluated value's type in every
        /// branch except negated shorts, which come back as int.
        /// </summary>
        public override ColumnType GetExpressionType(SimpleDataRow sourceRow)
        {
            return Operand.GetExpressionType(sourceRow);
        }

        #endregion
    }
}

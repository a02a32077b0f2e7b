/*
 * Combines two operands bit by bit after widening both to long. It converts the long result to a
 * type fixed at construction, or to a bool meaning the result is above zero. Static helpers build
 * a bit-test column, CASE WHEN (column AND key) = key THEN one ELSE zero, wrapped in a
 * ColumnSelector that writes it to a destination column. That column can optionally be tagged with
 * a join side through JoinExpression, and the destination type picks the constants used for one
 * and zero.
 */
using System;
using System.Globalization;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.OfflineMetadata.Properties;

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    /// <summary>
    /// Expression that is bitwise binary operation.
    /// </summary>
    public class BitwiseBinaryExpression : BinaryExpression
    {
        #region Constants and Fields

        private readonly BitwiseBinaryOperation m_operation;
        /// <summary>
        /// Fixed result type, which GetExpressionType returns without looking at the operands.
        /// </summary>
        private readonly ColumnType m_returnedType;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes instance of class <see cref="BitwiseBinaryExpression"/> class.
        /// </summary>
        public BitwiseBinaryExpression(BitwiseBinaryOperation operation, Expression leftOperand, Expression rightOperand, ColumnType returnedType)
            : base(leftOperand, rightOperand)
        {
            m_operation = operation;
            m_returnedType = returnedType;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the bit-test expression for columnName and key, and targets destinationColumnName
        /// with destinationColumnType.
        /// </summary>
        internal static ColumnSelector CreateSimpleBitwiseExpression(string columnName, object key, string destinationColumnName, ColumnType destinationColumnType)
        {
            Expression bitwiseExpression = GetSimpleBitwiseExpression(destinationColumnType, columnName, key);

            return new ColumnSelector(bitwiseExpression, destinationColumnName, destinationColumnType);
        }

        internal static ColumnSelector CreateSimpleBitwiseExpressionForJoin(JoinDataSource joinDataSource, string columnName, object key, string destinationColumnName, ColumnType destinationColumnType)
        {
            Expression bitwiseExpression = GetSimpleBitwiseExpression(destinationColumnType, columnName, key);

            // The JoinExpression wrapper only records which join side the column comes from, and
            // evaluation passes straight through it.
            return new ColumnSelector(new JoinExpression(joinDataSource, bitwiseExpression), destinationColumnName, destinationColumnType);
        }

        /// <summary>
        /// Gets the simple bitwise expression.
        /// </summary>
        /// <param name="destinationColumnType">Type of the destination column.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="key">The key.</param>
        internal static Expression GetSimpleBitwiseExpression(ColumnType destinationColumnType, string columnName, object key)
        {
            object one;
            object zero;
            // One and zero are boxed as the destination type so that the selected branch yields a
            // value of exactly that type. Any type outside these five throws
            // ArgumentOutOfRangeException.
            switch (destinationColumnType)
            {
                case ColumnType.ByteColumn:
                    one = (byte)1;
                    zero = (byte)0;
                    break;
                case ColumnType.ShortColumn:
                    one = (short)1;
                    zero = (short)0;
                    break;
                case ColumnType.IntColumn:
                    one = (int)1;
                    zero = (int)0;
                    break;
                case ColumnType.LongColumn:
                    one = (long)1;
                    zero = (long)0;
                    break;
                case ColumnType.BoolColumn:
                    one = true;
                    zero = false;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(
                        string.Format(CultureInfo.InvariantCulture,
                                      Resources.
                                          CantCreateBitwiseExpressionDestinationType,
                                      destinationColumnType));
            }

            // Tests whether every bit of key is set in the column. With column 13 (binary 1101)
            // and key 4, 13 AND 4 is 4, equal to the key, so the result is one. With key 6, 13 AND
            // 6 is 4, not 6, so the result is zero.
            Expression bitwiseExpression
                = new SimpleCaseUnaryExpression(
                        new ComparisonPredicate(
                            ComparisonOperator.Equals,
                            new BitwiseBinaryExpression(
                                BitwiseBinaryOperation.And,
                                new ColumnExpression(columnName),
                                new ConstExpression(key),
                                ColumnType.LongColumn), new ConstExpression(key)),
                        new ConstExpression(one),
                        new ConstExpression(zero));

            return bitwiseExpression;
        }

        public override object Evaluate(SimpleDataRow sourceRow)
        {
            object leftValue = LeftOperand.Evaluate(sourceRow);
            object rightValue = RightOperand.Evaluate(sourceRow);

            // Either side being DBNull gives DBNull before any bit work.
            if (leftValue == DBNull.Value || rightValue == DBNull.Value)
                return DBNull.Value;

            ColumnType leftType = TypeHelper.GetColumnTypeByValue(leftValue);
            ColumnType rightType = TypeHelper.GetColumnTypeByValue(rightValue);

            // An operation outside And and Or leaves the result at 0.
            long result = 0;
            switch (m_operation)
            {
                case BitwiseBinaryOperation.And:
                    // Each side is read as long whatever its own type, so an int 5 and a long 3
                    // combine as 5 AND 3 = 1.
                    result = TypeHelper.GetLongValue(leftType, leftValue) & TypeHelper.GetLongValue(rightType, rightValue);
                    break;
                case BitwiseBinaryOperation.Or:
                    result = TypeHelper.GetLongValue(leftType, leftValue) | TypeHelper.GetLongValue(rightType, rightValue);
                    break;
            }

            // A bool result means any positive value. A result with the top bit set is negative as
            // a long and so gives false, for example -8.
            if (m_returnedType == ColumnType.BoolColumn)
                return result > 0;

            return TypeHelper.ConvertValue(result, ColumnType.LongColumn, m_returnedType);
        }

        public override ColumnType GetExpressionType(SimpleDataRow sourceRow)
        {
            return m_returnedType;
        }

        #endregion
    }
}

/*
 * Converts one operand to a fixed ColumnType per row, passing DBNull through. Conversions to bool
 * and from bool go through long, and every other pair goes to TypeHelper.ConvertValue. The
 * reported type is always the target type.
 */
using System;
using System.Globalization;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Common.OfflineMetadata.Properties;

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    public class ConvertExpression : UnaryExpression
    {
        #region Constants and Fields

        /// <summary>
        /// Convert type.
        /// </summary>
        private readonly ColumnType m_convertType;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes instance of class convert expression.
        /// </summary>
        /// <param name="convertType">The convert type.</param>
        /// <param name="operand">The operand.</param>
        public ConvertExpression(ColumnType convertType, Expression operand)
            : base(operand)
        {
            m_convertType = convertType;
        }

        #endregion

        #region Instance Methods

        /// <summary>
        /// Evaluates expression.
        /// </summary>
        /// <param name="sourceRow">The source row.</param>
        public override object Evaluate(SimpleDataRow sourceRow)
        {
            object operand = Operand.Evaluate(sourceRow);

            if (operand == DBNull.Value)
                return operand;

            ColumnType sourceOperandType = TypeHelper.GetColumnTypeByValue(operand);

            if (m_convertType == ColumnType.BoolColumn)
            {
                /**
                 * If convert is bool conv we do not have to
                 * convert it anything.
                 **/
                if (sourceOperandType == ColumnType.BoolColumn)
                    return operand;

                // Numbers convertible to long become bool by this rule: values up to 1 give val >
                // 0, and anything larger gives true. So 0 is false, 1 and 5 are true, and -3 is
                // false.
                if (TypeHelper.AllowConvert(sourceOperandType, ColumnType.LongColumn))
                {
                    long val = TypeHelper.GetLongValue(sourceOperandType, operand);
                    if (val <= 1)
                        return val > 0;

                    return true;
                }
            }
            else if (sourceOperandType == ColumnType.BoolColumn)
            {
                if (m_convertType == ColumnType.BoolColumn)
                    return operand;

                // A bool becomes 1 or 0 as a long and is then converted to the target, so true
                // converted to an int target goes through 1L.
                if (TypeHelper.AllowConvert(m_convertType, ColumnType.LongColumn))
                {
                    return
                        TypeHelper.ConvertValue(TypeHelper.GetBoolValue(sourceOperandType, operand) ? 1L : 0L, ColumnType.LongColumn,
                                                m_convertType);
                }
            }
            else
            {
                return TypeHelper.ConvertValue(operand, sourceOperandType, m_convertType);
            }

            // Reached only when a bool target gets a source that cannot become long, or when a
            // bool source meets a target that the long check rejects.
            throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                                                      Resources.CouldntConvertValue, operand, m_convertType, sourceOperandType));
        }

        public override ColumnType GetExpressionType(SimpleDataRow sourceRow)
        {
            return m_convertType;
        }

        #endregion
    }
}

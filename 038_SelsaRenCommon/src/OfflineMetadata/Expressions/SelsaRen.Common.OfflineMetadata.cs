/*
 * Evaluates an expression tree one row at a time over SimpleDataRow. Leaf nodes read a named
 * column or return a constant, inner nodes combine their children's values, and TypeHelper maps
 * runtime values to ColumnType and converts between types. DBNull.Value stands for SQL NULL:
 * several nodes pass it straight through, IsNullExpression replaces it, and CaseExpression returns
 * it when nothing matches. GetExpressionType reports each node's declared result type. It takes
 * the row because column nodes read types from the row's owner table. ColumnSelector pairs an
 * expression with an output column, static helpers build common selectors, AggregateExpression
 * computes Sum, Max or Min over a group of rows, and Evaluator is the base for producers of an
 * OfflineDataTable.
 */
#region --- SelsaRen.Common.OfflineMetadata\Expressions\ArithmeticBinaryExpression.cs ---

using System;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    /// <summary>
    /// Numeric two-operand operator. Both values are widened to double for the arithmetic, and the
    /// double result is converted back to the common column type of the two runtime operand types.
    /// </summary>
    public class ArithmeticBinaryExpression : BinaryExpression
    {
        /// <summary>
        /// Chosen at construction and fixed for the life of the node.
        /// </summary>
        private readonly ArithmeticBinaryOperation m_operation;

        public ArithmeticBinaryExpression(ArithmeticBinaryOperation operation, Expression leftOperand, Expression rightOperand)
            : base(leftOperand, rightOperand)
        {
            m_operation = operation;
        }

        public override object Evaluate(SimpleDataRow sourceRow)
        {
            // Both operands are evaluated before the NULL check, so an exception from either side
            // surfaces even when the other side is DBNull.
            object leftValue = LeftOperand.Evaluate(sourceRow);
            object rightValue = RightOperand.Evaluate(sourceRow);

            // NULL propagation: 5 + NULL gives DBNull, and neither type lookup nor conversion
            // runs.
            if (leftValue == DBNull.Value || rightValue == DBNull.Value)
            {
                return DBNull.Value;
            }

            //column types of operands
            ColumnType leftColumnType = TypeHelper.GetColumnTypeByValue(leftValue);
            // Types come from the runtime values, not from the operand expressions' declared
            // types, so a variant column holding an int counts as int here.
            ColumnType rightColumnType = TypeHelper.GetColumnTypeByValue(rightValue);

            //calculate common type of operands
            ColumnType returnColumnType = TypeHelper.GetCommonType(leftColumnType, rightColumnType);

            //convert operands to double value
            double doubleLeftValue = TypeHelper.GetDoubleValue(leftColumnType, leftValue);
            double doubleRightValue = TypeHelper.GetDoubleValue(rightColumnType, rightValue);

            //execute arithmetic operator
            double result = 0;
            switch (m_operation)
            {
                case ArithmeticBinaryOperation.Addition: result = doubleLeftValue + doubleRightValue; break;
                case ArithmeticBinaryOperation.Subtraction: result = doubleLeftValue - doubleRightValue; break;
                case ArithmeticBinaryOperation.Multiplication: result = doubleLeftValue * doubleRightValue; break;
                // Double division does not throw on zero; it yields Infinity or NaN, which then
                // reaches ConvertValue. With int 7 and int 2 the double result is 3.5, and the
                // final conversion to IntColumn decides how the fraction is dropped.
                case ArithmeticBinaryOperation.Division: result = doubleLeftValue / doubleRightValue; break;
                default: break;
            }

            //convert to common type
            return TypeHelper.ConvertValue(result, ColumnType.DoubleColumn, returnColumnType);
        }

        /// <summary>
        /// Applies the same GetCommonType rule as Evaluate, but to the operands' declared types
        /// instead of their runtime values.
        /// </summary>
        public override ColumnType GetExpressionType(SimpleDataRow sourceRow)
        {
            //left and right operands can't be Variant types
            return TypeHelper.GetCommonType(LeftOperand.GetExpressionType(sourceRow), RightOperand.GetExpressionType(sourceRow));
        }
    }
}

#endregion

#region --- SelsaRen.Common.OfflineMetadata\Expressions\ArithmeticUnaryExpression.cs ---

using System;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    /// <summary>
    /// Negation or absolute value of one operand, dispatched on the operand's runtime column type.
    /// </summary>
    public class ArithmeticUnaryExpression : UnaryExpression
    {
        private readonly ArithmeticUnaryOperation m_operation;

        public ArithmeticUnaryExpression(ArithmeticUnaryOperation operation, Expression operand) : base(operand)
        {
            m_operation = operation;
        }

        public override object Evaluate(SimpleDataRow sourceRow)
        {
            object value = Operand.Evaluate(sourceRow);
            // A DBNull operand is returned as is, so NULL stays NULL.
            if (value == DBNull.Value)
            {
                return value;
            }
            ColumnType columnType = TypeHelper.GetColumnTypeByValue(value);

            // Every branch reads the operand at its own width (ULong as a long), so the result
            // object is that value negated or passed through Math.Abs.
            switch (columnType)
            {
                // In .NET, Math.Abs on int.MinValue throws OverflowException; the same holds for
                // the long and short branches at their own minimum.
                case ColumnType.IntColumn: return (m_operation == ArithmeticUnaryOperation.Negative)
                                                ? (object)-TypeHelper.GetIntValue(columnType, value)
                                                : Math.Abs(TypeHelper.GetIntValue(columnType, value));

                case ColumnType.LongColumn: return (m_operation == ArithmeticUnaryOperation.Negative)
                                                ? (object)-TypeHelper.GetLongValue(columnType, value)
                                                : Math.Abs(TypeHelper.GetLongValue(columnType, value));

                case ColumnType.ShortColumn: return (m_operation == ArithmeticUnaryOperation.Negative)
                                                ? (object)-TypeHelper.GetShortValue(columnType, value)
                                                : Math.Abs(TypeHelper.GetShortValue(columnType, value));

                case ColumnType.IntColumn: return (m_operation == ArithmeticUnaryOperation.Negative)
                                                ? (object)-TypeHelper.GetIntValue(columnType, value)
                                                : Math.Abs(TypeHelper.GetIntValue(columnType, value));

                case ColumnType.ULong: return (m_operation == ArithmeticUnaryOperation.Negative)
                                                ? (object)-TypeHelper.GetLongValue(columnType, value)
                                                : Math.Abs(TypeHelper.GetLongValue(columnType, value));

                case ColumnType.DoubleColumn: return (m_operation == ArithmeticUnaryOperation.Negative)
                                                ? (object)-TypeHelper.GetDoubleValue(columnType, value)
                                                : Math.Abs(TypeHelper.GetDoubleValue(columnType, value));

                // Runtime types without a branch, such as ByteColumn or BoolColumn, throw
                // ArgumentException naming the type.
                default: throw new ArgumentException(string.Format("Couldn't evaluate unary arithmetic expression for argument type {0}", columnType));
            }
        }

        /// <summary>
        /// The declared type is the operand's declared type; no widening is reported.
        /// </summary>
        public override ColumnType GetExpressionType(SimpleDataRow sourceRow)
        {
            return Operand.GetExpressionType(sourceRow);
        }
    }
}

#endregion

#region --- SelsaRen.Common.OfflineMetadata\Expressions\BinaryExpression.cs ---

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    /// <summary>
    /// Base for two-operand nodes. Both children are fixed at construction, because the setters are
    /// private.
    /// </summary>
    public abstract class BinaryExpression : Expression
    {
        protected BinaryExpression(Expression leftOperand, Expression rightOperand)
        {
            LeftOperand = leftOperand;
            RightOperand = rightOperand;
        }

        /// <summary>
        /// Internal rather than protected, so other code in the assembly can walk the tree.
        /// </summary>
        internal Expression LeftOperand { get; private set; }

        internal Expression RightOperand { get; private set; }
    }
}

#endregion

#region --- SelsaRen.Common.OfflineMetadata\Expressions\BitwiseBinaryExpression.cs ---

using System;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Predicates;

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    /// <summary>
    /// Bitwise AND or OR on two operands, both read as 64-bit integers. The caller chooses the
    /// result type at construction; it is not derived from the operands.
    /// </summary>
    public class BitwiseBinaryExpression : BinaryExpression
    {
        private readonly BitwiseBinaryOperation m_operation;
        /// <summary>
        /// Reported by GetExpressionType and used as the conversion target; BoolColumn gets its own
        /// handling in Evaluate.
        /// </summary>
        private readonly ColumnType m_returnedType;

        public BitwiseBinaryExpression(BitwiseBinaryOperation operation, Expression leftOperand, Expression rightOperand, ColumnType returnedType)
            : base(leftOperand, rightOperand)
        {
            m_operation = operation;
            m_returnedType = returnedType;
        }

        public override object Evaluate(SimpleDataRow sourceRow)
        {
            object leftValue = LeftOperand.Evaluate(sourceRow);
            object rightValue = RightOperand.Evaluate(sourceRow);

            // Same NULL propagation as the arithmetic node: either side DBNull gives DBNull.
            if( leftValue == DBNull.Value || rightValue == DBNull.Value )
            {
                return DBNull.Value;
            }

            ColumnType leftColumnType = TypeHelper.GetColumnTypeByValue(leftValue);
            ColumnType rightColumnType = TypeHelper.GetColumnTypeByValue(rightValue);

            //execute bitwise operator
            long result=0;
            switch (m_operation)
            {
                // Both sides are widened with GetLongValue, e.g. 48 & 32 = 32 and 48 | 3 = 51.
                case BitwiseBinaryOperation.And: result = TypeHelper.GetLongValue(leftColumnType,leftValue) & TypeHelper.GetLongValue(rightColumnType,rightValue); break;
                case BitwiseBinaryOperation.Or: result = TypeHelper.GetLongValue(leftColumnType,leftValue) | TypeHelper.GetLongValue(rightColumnType,rightValue); break;
                default: break;
            }

            //if result should be boolean
            if( m_returnedType == ColumnType.BoolColumn )
            {
                // A nonzero positive result maps to true: 32 gives true, 0 gives false.
                return (result > 0) ? (object)true : (object)false;
            }

            //convert to common type
            return TypeHelper.ConvertValue(result, ColumnType.LongColumn, m_returnedType);
        }

        public override ColumnType GetExpressionType(SimpleDataRow sourceRow)
        {
            return m_returnedType;
        }

        #region - Static helper -
        /// <summary>
        /// SELECT (C1 &amp; 32 = 32 THEN 1 else 0) AS C2 FROM TABLE<br />
        /// This is equavalent to simple select expression <br />
        /// SELECT C2 FROM TABLE WHERE C1 &amp; 32 = 32
        /// </summary>
        internal static ColumnSelector CreateSimpleBitwiseExpression(string columnName, object key, string destinationColumnName, ColumnType destinationColumnType)
        {
            // The selector's declared type and the 1/0 constants built below both come from
            // destinationColumnType, so the declared type matches the values produced.
            return new ColumnSelector(GetSimpleBitwiseExpression(destinationColumnType, columnName, key), destinationColumnName, destinationColumnType);
        }

        internal static ColumnSelector CreateSimpleBitwiseExpressionForJoin(JoinDataSource joinDataSource, string columnName, object key, string destinationColumnName, ColumnType destinationColumnType)
        {
            // Same CASE tree, but wrapped in JoinExpression so the selector carries the
            // joinDataSource tag.
            Expression expression = GetSimpleBitwiseExpression(destinationColumnType, columnName, key);
            return new ColumnSelector(new JoinExpression(joinDataSource, expression), destinationColumnName, destinationColumnType);
        }

        /// <summary>
        /// Builds CASE WHEN (column &amp; key) = key THEN 1 ELSE 0. With key 32, column 48 gives 48
        /// &amp; 32 = 32, a match, so the true value; column 16 gives 0, so the false value. Every
        /// bit of key must be set: key 6 with column 2 gives 2, which is not 6.
        /// </summary>
        internal static Expression GetSimpleBitwiseExpression(ColumnType destinationColumnType, string columnName, object key)
        {
            //if bit mask is 1 returned value is 1 else 0
            object trueValue, falseValue;

            // Constants are boxed at the exact CLR width, because ConstExpression infers its
            // ColumnType from the boxed value.
            switch (destinationColumnType)
            {
                case ColumnType.ByteColumn:
                    trueValue = (byte)1;
                    falseValue = (byte)0;
                    break;
                case ColumnType.ShortColumn:
                    trueValue = (short)1;
                    falseValue = (short)0;
                    break;
                case ColumnType.IntColumn:
                    trueValue = 1;
                    falseValue = 0;
                    break;
                case ColumnType.LongColumn:
                    trueValue = (long)1;
                    falseValue = (long)0;
                    break;
                case ColumnType.BoolColumn:
                    trueValue = true;
                    falseValue = false;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(String.Format("Can't create simple bitwise expression with destination ColumnType {0}", destinationColumnType));
            }

            // The AND node is declared LongColumn, so the comparison receives the masked value as
            // a long and compares it with the original key.
            return new SimpleCaseUnaryExpression(
                    new ComparisonPredicate(ComparisonOperator.Equals, 
                        new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression(columnName), new ConstExpression(key), ColumnType.LongColumn), 
                        new ConstExpression(key)
                        ), 
                    new ConstExpression(trueValue),
                    new ConstExpression(falseValue));
        }
        #endregion
    }
}

#endregion

#region --- SelsaRen.Common.OfflineMetadata\Expressions\CaseExpression.cs ---

using System;
using System.Collections.Generic;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    /// <summary>
    /// CASE operand WHEN v1 THEN r1 … ELSE d. Pairs are tested in list order, and the first WHEN
    /// whose value equals the operand's value supplies the result.
    /// </summary>
    public class CaseExpression : UnaryExpression
    {
        /// <summary>
        /// A private copy of the passed sequence, so later changes to the caller's collection do
        /// not affect evaluation.
        /// </summary>
        private readonly List<WhenThenPair> cases;
        /// <summary>
        /// Null means no ELSE branch.
        /// </summary>
        private readonly Expression defaultValue;
        private readonly Expression caseOperand;

        /// <summary>
        /// The operand is not passed to the base constructor, so the inherited Operand stays null
        /// and the operand lives only in caseOperand.
        /// </summary>
        public CaseExpression(Expression caseExpression, IEnumerable<WhenThenPair> cases)
        {
            //init case operand
            caseOperand = caseExpression;

            //init case statements
            this.cases = new List<WhenThenPair>(cases);

            //init default value of canse statement
            this.defaultValue = null;
        }

        public CaseExpression(Expression caseExpression, IEnumerable<WhenThenPair> cases, Expression defaultExpression)
        {
            //init case operand
            caseOperand = caseExpression;

            //init case statements
            this.cases = new List<WhenThenPair>(cases);

            //init default value of canse statement
            defaultValue = defaultExpression;
        }

        public override object Evaluate(SimpleDataRow sourceRow)
        {
            // The case operand is evaluated once per row. WHEN values are evaluated one by one
            // until a match, so pairs after the match are never evaluated.
            object caseValue = caseOperand.Evaluate(sourceRow);
            ColumnType caseType = TypeHelper.GetColumnTypeByValue(caseValue);

            foreach (WhenThenPair whenThenPair in cases)
            {
                object whenValue = whenThenPair.WhenExpression.Evaluate(sourceRow);
                ColumnType whenType = TypeHelper.GetColumnTypeByValue(whenValue);

                // Values are compared in the common type of their two runtime types, so values of
                // differing numeric widths can still match.
                if (TypeHelper.EqualsValues(TypeHelper.GetCommonType(caseType, whenType), caseType, caseValue, whenType, whenValue))
                {
                    return whenThenPair.ThenExpression.Evaluate(sourceRow);
                }
            }
            // With no match and no ELSE the result is DBNull, as in SQL.
            return defaultValue == null ? DBNull.Value : defaultValue.Evaluate(sourceRow);
        }

        public override ColumnType GetExpressionType(SimpleDataRow sourceRow)
        {
            // The declared type comes from the first THEN only; later THENs and the ELSE are not
            // consulted, and an empty pair list makes the indexer throw
            // ArgumentOutOfRangeException.
            return cases[0].ThenExpression.GetExpressionType(sourceRow);
        }
    }
}

#endregion

#region --- SelsaRen.Common.OfflineMetadata\Expressions\ColumnExpression.cs ---

using System;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    /// <summary>
    /// Leaf that reads one named column from the row.
    /// </summary>
    public class ColumnExpression : Expression
    {
        private readonly string m_columnName;
        /// <summary>
        /// -1 means not yet resolved. The index is looked up on the first call and reused for every
        /// later row, so all rows given to one instance must share a column layout.
        /// </summary>
        private int m_columnIndex = -1;

        public ColumnExpression(string columnName) { m_columnName = columnName; }

        public override object Evaluate(SimpleDataRow sourceRow)
        {
            // A null row is rejected before the lookup, which needs sourceRow.Owner.
            if (sourceRow == null) throw new ArgumentNullException("sourceRow");

            DetectColumnIndex(sourceRow); 
            return sourceRow[m_columnIndex];
        }

        public override ColumnType GetExpressionType(SimpleDataRow sourceRow)
        {
            if (sourceRow == null) throw new ArgumentNullException("sourceRow");

            DetectColumnIndex(sourceRow);
            // The declared type comes from the owner table's column metadata, not from the value,
            // so a VariantColumn reports Variant.
            return sourceRow.Owner.Columns[m_columnIndex].Type;
        }

        private void DetectColumnIndex(SimpleDataRow sourceRow)
        {
            //lazy column index detection
            if (m_columnIndex == -1)
            {
                m_columnIndex = sourceRow.Owner.Columns.GetColumnIndexByName(m_columnName);
                
                // A name missing from the owner table throws ArgumentException naming the column.
                if (m_columnIndex < 0)
                {
                    throw new ArgumentException("Column [" + m_columnName + "] not found in data source.");
                }
            }
        }
    }
}

#endregion

#region --- SelsaRen.Common.OfflineMetadata\Expressions\ConstExpression.cs ---

using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    /// <summary>
    /// Leaf that returns the same stored value for every row, whatever the row is.
    /// </summary>
    public class ConstExpression : Expression
    {
        private readonly object m_value;
        /// <summary>
        /// Computed once from the runtime type of the boxed value, which is why callers box
        /// constants at a specific width.
        /// </summary>
        private ColumnType m_valueType;

        public ConstExpression(object constOperand)
        {
            m_value = constOperand;
            m_valueType = TypeHelper.GetColumnTypeByValue(constOperand);
        }

        /// <summary>
        /// The row is ignored, so a null row does not throw here.
        /// </summary>
        public override object Evaluate(SimpleDataRow sourceRow)
        {
            return m_value;
        }

        public override ColumnType GetExpressionType(SimpleDataRow sourceRow)
        {
            return m_valueType;
        }
    }
}

#endregion

#region --- SelsaRen.Common.OfflineMetadata\Expressions\ConvertExpression.cs ---

using System;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    /// <summary>
    /// Conversion to a fixed column type. Conversions to or from bool are handled here; every other
    /// conversion goes to TypeHelper.ConvertValue.
    /// </summary>
    public class ConvertExpression : UnaryExpression
    {
        private readonly ColumnType m_convertType;

        public ConvertExpression(ColumnType convertType, Expression operand)
            : base(operand)
        {
            m_convertType = convertType;
        }

        public override object Evaluate(SimpleDataRow sourceRow)
        {

            object sourceValue = Operand.Evaluate(sourceRow);
            // DBNull passes through unconverted.
            if ( sourceValue == DBNull.Value ) {
                return sourceValue;
            }

            ColumnType srcColumnType = TypeHelper.GetColumnTypeByValue(sourceValue);
            ColumnType destColumnType = m_convertType;

            //CONVERT(Bit,?) or CONVERT(?,Bit)
            if( destColumnType == ColumnType.BoolColumn )
            {
                if( srcColumnType == ColumnType.BoolColumn )
                {
                    return sourceValue;
                }
                // Sources that AllowConvert rejects for long fall through to the exception at the
                // end.
                if( TypeHelper.AllowConvert(srcColumnType, ColumnType.LongColumn) ) 
                {
                    long value = TypeHelper.GetLongValue(srcColumnType, sourceValue);
                    if( value <= 1) {
                        return value > 0;
                    }
                    return true;
                }
            } else if( srcColumnType == ColumnType.BoolColumn )
            {
                if (destColumnType == ColumnType.BoolColumn)
                {
                    return sourceValue;
                }
                if (TypeHelper.AllowConvert(destColumnType, ColumnType.LongColumn))
                {
                    long value = TypeHelper.GetBoolValue(srcColumnType, sourceValue) ? 1 : 0;
                    return TypeHelper.ConvertValue(value, ColumnType.LongColumn, destColumnType);
                }
            } else
            {
                // Neither side is bool, so TypeHelper handles the conversion directly.
                return TypeHelper.ConvertValue(sourceValue, srcColumnType, destColumnType);   
            }

            // Reached only by bool conversions that AllowConvert rejects.
            throw new ArgumentException(String.Format("Couldn't convert value from type {0} to {1}", srcColumnType, destColumnType));
        }

        public override ColumnType GetExpressionType(SimpleDataRow sourceRow)
        {
            return m_convertType;
        }
    }
}

#endregion

#region --- SelsaRen.Common.OfflineMetadata\Expressions\DelegateExpression.cs ---

using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    /// <summary>
    /// Adapts a delegate into an expression. The declared type is fixed at construction and is not
    /// checked against what the delegate returns.
    /// </summary>
    internal class DelegateExpression : Expression
    {
        private readonly EvaluateMethod m_evaluateMethod;
        private readonly ColumnType m_returnedValueType;

        internal delegate object EvaluateMethod(SimpleDataRow sourceRow);

        internal DelegateExpression(EvaluateMethod evaluateMethod, ColumnType returnedValueType)
        {
            m_evaluateMethod = evaluateMethod;
            m_returnedValueType = returnedValueType;
        }

        public override object Evaluate(SimpleDataRow sourceRow)
        {
            if (m_evaluateMethod == null)
            {
                // With no delegate the result is plain null, not DBNull.Value.
                return null;
            }

            return m_evaluateMethod(sourceRow);
        }

        public override ColumnType GetExpressionType(SimpleDataRow sourceRow)
        {
            return m_returnedValueType;
        }
    }
}

#endregion

#region --- SelsaRen.Common.OfflineMetadata\Expressions\Expression.cs ---

using System;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    /// <summary>
    /// Base of every tree node. Evaluate yields the value for one row; GetExpressionType yields the
    /// declared result type.
    /// </summary>
    public abstract class Expression
    {
        /// <summary>
        /// Evaluate expression for given row
        /// </summary>
        /// <param name="sourceRow">Row which is source of data for evaluating expression</param>
        /// <exception cref="ArgumentNullException">Thrown when source row is null</exception>
        /// <returns>Result of expression</returns>
        public abstract object Evaluate(SimpleDataRow sourceRow);

        /// <summary>
        /// Takes a row because column nodes read their type from the row's owner table; constant
        /// and fixed-type nodes ignore it.
        /// </summary>
        public abstract ColumnType GetExpressionType(SimpleDataRow sourceRow);
    }
}

#endregion

#region --- SelsaRen.Common.OfflineMetadata\Expressions\IsNullExpression.cs ---

using System;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Evaluators;

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    /// <summary>
    /// ISNULL(operand, default): the operand's value, or the default's value when the operand is
    /// DBNull.
    /// </summary>
    internal class IsNullExpression : Expression
    {
        private readonly Expression m_defaultValue;
        private readonly Expression m_operand;

        internal IsNullExpression(Expression operand, Expression defaultExpression)
        {
            m_operand = operand;
            m_defaultValue = defaultExpression;
        }

        /// <summary>
        /// Convenience overload that wraps a plain value in a ConstExpression.
        /// </summary>
        internal IsNullExpression(Expression operand, object defaultValue)
            : this(operand, new ConstExpression(defaultValue))
        {}

        public override object Evaluate(SimpleDataRow sourceRow)
        {
            object value = m_operand.Evaluate(sourceRow);
            
            // The default is evaluated only when the operand is DBNull.
            return value == DBNull.Value ? m_defaultValue.Evaluate(sourceRow) : value;
        }

        public override ColumnType GetExpressionType(SimpleDataRow sourceRow)
        {
            // The declared type comes from the default, not from the operand.
            return m_defaultValue.GetExpressionType(sourceRow);
        }

        #region static helpers

        /// <summary>
        /// Uses the same name for the source column and the output column.
        /// </summary>
        internal static ColumnSelector CreateColumnSelector(string columnName, object defaultValue, ColumnType columnType)
        {
            return CreateColumnSelector(columnName, columnName, defaultValue, columnType);
        }

        internal static ColumnSelector CreateColumnSelector(string columnName, string destinationColumnName, object defaultValue, ColumnType columnType)
        {
            // E.g. CreateColumnSelector("Qty", "Qty", 0, IntColumn) gives a selector that writes
            // Qty with DBNull replaced by 0.
            return new ColumnSelector(new IsNullExpression(new ColumnExpression(columnName), defaultValue), destinationColumnName, columnType);
        }

        internal static ColumnSelector CreateJoinColumnSelector(JoinDataSource dataSource, string columnName, object defaultValue, ColumnType columnType)
        {
            return CreateJoinColumnSelector(dataSource, columnName, columnName, defaultValue, columnType);
        }

        internal static ColumnSelector CreateJoinColumnSelector(JoinDataSource dataSource, string sourceColumn, string destinationColumn, object defaultValue, ColumnType columnType)
        {
            // IsNull sits inside and JoinExpression outside, so the join tag is at the root of the
            // selector's tree.
            return new ColumnSelector(new JoinExpression(dataSource, new IsNullExpression(new ColumnExpression(sourceColumn), defaultValue)), destinationColumn, columnType);
        }

        #endregion
    }
}

#endregion

#region --- SelsaRen.Common.OfflineMetadata\Expressions\JoinExpression.cs ---

using System;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    /// <summary>
    /// For optimization reason. DBContext and OfflineDatrabase classes checks are instance of JoinExpression inside expression pipe in order to
    /// determine column source
    /// </summary>
    internal class JoinExpression : Expression
    {
        internal JoinExpression(JoinDataSource dataSourceType, Expression expression)
        {
            DataSourceType = dataSourceType;
            m_expression = expression;
        }

        /// <summary>
        /// Set only at construction; the private setter prevents later changes.
        /// </summary>
        internal JoinDataSource DataSourceType { get; private set; }
        private readonly Expression m_expression;

        #region Expression implementation
        public override object Evaluate(SimpleDataRow sourceRow)
        {
            // Pure pass-through: value and type come unchanged from the wrapped expression.
            return m_expression.Evaluate(sourceRow);
        }

        public override ColumnType GetExpressionType(SimpleDataRow sourceRow)
        {
            return m_expression.GetExpressionType(sourceRow);
        }
        #endregion
    }
}

#endregion

#region --- SelsaRen.Common.OfflineMetadata\Expressions\NullIfExpression.cs ---

using System;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    /// <summary>
    /// NULLIF(operand, value): DBNull when the operand equals the second value, otherwise the
    /// operand.
    /// </summary>
    internal class NullIfExpression : Expression
    {
        private readonly Expression m_defaultValue;
        private readonly Expression m_operand;

        /// <summary>
        /// Private, so the only way to build one from outside is the overload that takes a plain
        /// value.
        /// </summary>
        NullIfExpression(Expression operand, Expression defaultExpression)
        {
            m_operand = operand;
            m_defaultValue = defaultExpression;
        }

        internal NullIfExpression(Expression operand, object defaultValue)
            : this(operand, new ConstExpression(defaultValue))
        {}

        public override object Evaluate(SimpleDataRow sourceRow)
        {
            object sourceValue = m_operand.Evaluate(sourceRow);
            // Both sides are evaluated for every row.
            object defaultSourceValue = m_defaultValue.Evaluate(sourceRow);

            //if values are equals return DBNull
            return sourceValue.Equals(defaultSourceValue) ? DBNull.Value : sourceValue;
        }

        public override ColumnType GetExpressionType(SimpleDataRow sourceRow)
        {
            // The declared type is the operand's declared type.
            return m_operand.GetExpressionType(sourceRow);
        }
    }
}

#endregion

#region --- SelsaRen.Common.OfflineMetadata\Expressions\SimpleCaseUnaryExpression.cs ---

using System;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    /// <summary>
    /// Two-way conditional: the predicate is tested for the row, then exactly one branch is
    /// evaluated.
    /// </summary>
    public class SimpleCaseUnaryExpression : UnaryExpression
    {
        private readonly Expression m_elseOperand;
        private readonly Expression m_ifTrueOperand;
        private readonly Predicate m_predicate;

        /// <summary>
        /// Does not set the inherited Operand; the children are kept in the three fields below.
        /// </summary>
        public SimpleCaseUnaryExpression(Predicate predicate, Expression ifTrueOperand, Expression elseOperand)
        {
            m_predicate = predicate;
            m_ifTrueOperand = ifTrueOperand;
            m_elseOperand = elseOperand;
        }

        public override object Evaluate(SimpleDataRow sourceRow)
        {
            // Only the chosen branch is evaluated, so the other branch's side effects and
            // exceptions are skipped.
            return m_predicate.IsTrue(sourceRow) ? m_ifTrueOperand.Evaluate(sourceRow) : m_elseOperand.Evaluate(sourceRow);
        }

        public override ColumnType GetExpressionType(SimpleDataRow sourceRow)
        {
            // The declared type comes from the true branch; the else branch's type is not
            // consulted.
            return m_ifTrueOperand.GetExpressionType(sourceRow);
        }
    }
}

#endregion

#region --- SelsaRen.Common.OfflineMetadata\Expressions\UnaryExpression.cs ---

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    /// <summary>
    /// Base for nodes with one child, held in Operand.
    /// </summary>
    public abstract class UnaryExpression : Expression
    {
        private Expression m_operand;

        /// <summary>
        /// Leaves Operand null; CaseExpression and SimpleCaseUnaryExpression use this constructor
        /// and keep their children in their own fields.
        /// </summary>
        protected UnaryExpression()
        {
        }

        protected UnaryExpression(Expression operand)
        {
            Operand = operand;
        }

        /// <summary>
        /// Settable by derived types and within the assembly, so the operand can be replaced after
        /// construction.
        /// </summary>
        protected internal Expression Operand
        {
            get { return m_operand; }
            set { m_operand = value; }
        }
    }
}

#endregion

#region --- SelsaRen.Common.OfflineMetadata\Expressions\WhenThenPair.cs ---

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    /// <summary>
    /// One WHEN value and its THEN result for CaseExpression; both are set once at construction.
    /// </summary>
    public class WhenThenPair
    {
        public Expression WhenExpression { get; private set; }
        public Expression ThenExpression { get; private set; }

        public WhenThenPair(Expression whenExpression, Expression thenExpression)
        {
            WhenExpression = whenExpression;
            ThenExpression = thenExpression;
        }
    }
}

#endregion

#region --- SelsaRen.Common.OfflineMetadata\Evaluators\AggregateExpression.cs ---

using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Evaluators
{
    /// <summary>
    /// Aggregate over a group of rows, reading one column found by name. AggregateColumnName is
    /// stored but not read by the code here.
    /// </summary>
    public class AggregateExpression
    {
        /// <summary>
        /// This of an enumerator listing all aggregate types supported by AggregateExpression
        /// </summary>
        public enum AggregateType
        {
            Sum,
            Max,
            Min
        }

        public AggregateExpression(AggregateType function, string columnName, string aggregateColumnName)
        {
            ColumnName = columnName;
            AggregateFunction = function;
            AggregateColumnName = aggregateColumnName;
        }

        /// <summary>
        /// Type of an aggregation calculation
        /// </summary>
        public AggregateType AggregateFunction { get; set; }

        /// <summary>
        /// Name of a column
        /// </summary>
        public string ColumnName { get; private set; }

        public string AggregateColumnName { get; private set; } = string.Empty; 

        /// <summary>
        /// -1 until resolved from the first row. An empty input leaves it at -1, so detection
        /// repeats on the next call.
        /// </summary>
        private int m_columnIndex = -1;
        private ColumnType m_columnType = ColumnType.IntColumn;
        /// <summary>
        /// Set when the column is declared Variant; only Min reads it.
        /// </summary>
        private bool m_isVariant = false;

        /// <summary>
        /// aggregateData is enumerated several times (detection, aggregation, the Min variant
        /// check), so it must be a sequence that can be re-enumerated and yields the same rows each
        /// time.
        /// </summary>
        internal object EvaluateFunction(IEnumerable<SimpleDataRow> aggregateData)
        {
            //lazy detection of row index
            if (m_columnIndex < 0)
            {
                foreach (SimpleDataRow sourceRow in aggregateData)
                {
                    // The index and type come from the first row's owner table and are applied to
                    // every row.
                    m_columnIndex = sourceRow.Owner.Columns.GetColumnIndexByName(ColumnName);
                    m_columnType = sourceRow.Owner.Columns[m_columnIndex].Type;
                    
                    if (m_columnType == ColumnType.VariantColumn)
                    {
                        m_isVariant = true;
                    }
                    break;
                }
            }

            switch (AggregateFunction)
            {
                case AggregateType.Sum:
                    long sum = 0;
                    foreach (SimpleDataRow sourceRow in aggregateData)
                    {
                        // Every value goes through Convert.ToInt64 under invariant culture, so the
                        // sum is a long whatever the column type. Doubles round to the nearest
                        // even integer: 1.5 and 2.5 both become 2, summing to 4. Empty input gives
                        // 0.
                        sum += System.Convert.ToInt64(sourceRow[m_columnIndex], CultureInfo.InvariantCulture);
                    }
                    return sum;

                case AggregateType.Max:
                    // Starts at DBNull, so empty input returns DBNull. A row replaces the running
                    // max when CompareValues ranks the current max below the row's value; on a tie
                    // the earlier row stays.
                    object max = System.DBNull.Value;
                    foreach (SimpleDataRow sourceRow in aggregateData)
                    {
                        if (TypeHelper.CompareValues(m_columnType, max, sourceRow[m_columnIndex]) < 0)
                        {
                            max = sourceRow[m_columnIndex];
                        }
                    }
                    return max;

                case AggregateType.Min:
                    // Min starts from Int32.MaxValue, or from Double.MaxValue when the value type
                    // is Float8; the first row replaces it, a later row only when it compares as
                    // smaller. An empty input therefore returns that starting constant, not DBNull.
                    object min = System.Int32.MaxValue;
                    ColumnType valueType = m_columnType;
                    // For a Variant column, the runtime type of the first row's value sets the
                    // comparison type for all rows.
                    if (m_isVariant)
                    {
                        foreach (SimpleDataRow sourceRow in aggregateData)
                        {
                            valueType = TypeHelper.GetColumnTypeByValue(sourceRow[m_columnIndex]);
                            break;
                        }
                    }
                    if (valueType == ColumnType.DoubleColumn)
                    {
                        min = System.Double.MaxValue;
                    }

                    bool hasMin = false;
                    foreach (SimpleDataRow sourceRow in aggregateData)
                    {
                        // The test is strictly greater, so a later row equal to the current min
                        // does not replace it; the earliest such row is kept.
                        if (!hasMin || TypeHelper.CompareValues(valueType, min, sourceRow[m_columnIndex]) > 0)
                        {
                            min = sourceRow[m_columnIndex];
                            hasMin = true;
                        }
                    }
                    return min;

                default:
                    // Any value outside the three defined functions yields null.
                    return null;
            }
        }
    }
}

#endregion

#region --- SelsaRen.Common.OfflineMetadata\Evaluators\ColumnSelector.cs ---

using System;
using System.Collections.Generic;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Common.OfflineMetadata.Expressions;

namespace SelsaRen.Common.OfflineMetadata.Evaluators
{
    /// <summary>
    /// Describes one output column: either a plain copy of ColumnName, optionally renamed, or a
    /// computed Expression with an output name and type.
    /// </summary>
    public class ColumnSelector 
    {
        internal string ColumnName { get; private set; }
        internal string NewColumnName { get;private set; }
        internal Expression Expression { get; private set; }
        internal ColumnType Type { get; private set; }

        /// <summary>
        /// Plain copy: Expression stays null and Type keeps its default.
        /// </summary>
        public ColumnSelector(string columnName)
        {
            ColumnName = columnName;
        }

        /// <summary>
        /// Copy under a new name.
        /// </summary>
        public ColumnSelector(string columnName, string newColumnName)
        {
            ColumnName = columnName;
            NewColumnName = newColumnName;
        }

        /// <summary>
        /// Computed column: here ColumnName is the output name, and NewColumnName stays null.
        /// </summary>
        public ColumnSelector(Expression expression, string columnName, ColumnType type)
        {
            ColumnName = columnName;
            Expression = expression;
            Type = type;
        }
    }
}

#endregion

#region --- SelsaRen.Common.OfflineMetadata\Evaluators\Evaluator.cs ---

using System;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Evaluators
{
    /// <summary>
    /// Abstract base for evaluators that produce an OfflineDataTable through GetResult.
    /// </summary>
    public abstract class Evaluator : IEvaluate
    {
        public abstract OfflineDataTable GetResult();

        /// <summary>
        /// Returns false only when the argument is an OfflineDataTable; any other IEvaluate returns
        /// true.
        /// </summary>
        internal bool AllowOptimization(IEvaluate evaluate)
        {
            //OfflineDataTable currently can't be returned from evaluate method because Evaluator base class holds
            //reference to OfflineDataTable and its SimpleDataTable object 
            //this could cause memory leak problam so all evaluate methods copy results to new data table

            return !(evaluate is OfflineDataTable);
        }
    }
}

#endregion

/*
 * Turns a value into DBNull when it equals a fixed constant, and otherwise returns it unchanged,
 * in the manner of SQL NULLIF. The private constructor means the comparison value is always a
 * ConstExpression.
 */
using System;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
	/// <summary>
	/// NullIf expression
	/// </summary>
	internal class NullIfExpression : Expression
	{
		#region Constants and Fields

		private readonly Expression m_defaultValue;
		private readonly Expression m_operand;

		#endregion

        #region Constructors

        private NullIfExpression(Expression operand, Expression defaultExpression)
		{
			m_operand = operand;
			m_defaultValue = defaultExpression;
		}

        internal NullIfExpression(Expression operand, object defaultValue)
            : this(operand, new ConstExpression(defaultValue))
        {
        }

        #endregion

        #region Instance Methods

        public override object Evaluate(SimpleDataRow sourceRow)
		{
			object leftValue = m_operand.Evaluate(sourceRow);
			// object.Equals on boxed values also compares types, so an int 0 does not match a long
			// 0 constant. An operand that evaluates to null throws NullReferenceException here.
			if (!leftValue.Equals(m_defaultValue.Evaluate(sourceRow)))
				return leftValue;

			return DBNull.Value;
		}

		public override ColumnType GetExpressionType(SimpleDataRow sourceRow)
		{
			return m_operand.GetExpressionType(sourceRow);
		}

		#endregion
	}
}

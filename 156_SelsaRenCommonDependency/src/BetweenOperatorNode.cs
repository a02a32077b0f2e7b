/*
 * Renders a BETWEEN-style relational operator as text: the tested value, the upper-cased operator
 * word, the lower bound, the literal AND, then the upper bound.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Operator node for between operations.
	/// </summary>
	public class BetweenOperatorNode : OperatorNode
	{
		internal BetweenOperatorNode(string text, IEnumerable<ExpressionNode> subNodes)
			: base(text.ToUpperInvariant(), subNodes, ExpressionOperatorType.Relational)
		{
		}

		/// <summary>
		/// Gets the expression.
		/// </summary>
		/// <param name="result">The result.</param>
		protected override void GetExpression(StringBuilder result)
		{
			if (result == null)
			{
				throw new ArgumentNullException("result");
			}

			// Needs three children in the order value, low, high, and fails on indexing if there
			// are fewer; each child is bracketed only when IsNeedBrackets returns true for it.
			Childs[0].GetExpression(IsNeedBrackets(Childs[0]), result);
			result.AppendFormat(" {0} ", Text);
			Childs[1].GetExpression(IsNeedBrackets(Childs[1]), result);
			result.Append(" AND ");
			Childs[2].GetExpression(IsNeedBrackets(Childs[2]), result);
		}
	}
}

using System;
using System.Collections.Generic;
using System.Text;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Expression node for Is NULL or IS NOT NULL operator.
	/// </summary>
	public class IsNULLOperatorNode : OperatorNode
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="OperatorNode"/> class with specified text value and collection of child <see cref="ExpressionNode"/> objects.
		/// </summary>
		/// <param name="text">The 'IS NULL' or 'IS NOT NULL' value</param>
		/// <param name="subNodes">Children expression nodes</param>
		internal IsNULLOperatorNode(string text, IEnumerable<ExpressionNode> subNodes)
			: base(text.ToUpperInvariant(), subNodes, ExpressionOperatorType.Relational)
		{
		}

		#region protected method
		/// <summary>
		/// Actual value of the expression <see cref="OperatorNode"/> object and all its child nodes represents.
		/// </summary>
		/// <param name="result">a <see cref="StringBuilder"/> object to store value.</param>
		protected override void GetExpression(System.Text.StringBuilder result)
		{
			if (result == null)
			{
				throw new ArgumentNullException("result");
			}
			// Only the first child is written; the operator text comes after its operand, as in "x
			// IS NULL ".
			Childs[0].GetExpression(IsNeedBrackets(Childs[0]), result);
			result.AppendFormat(" {0} ", Text);
		}
		#endregion
	}
}

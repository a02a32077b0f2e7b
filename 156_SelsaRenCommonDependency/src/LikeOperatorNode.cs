using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Expression node for LIKE or NOT LIKE operators
	/// </summary>
	public class LikeOperatorNode : OperatorNode
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LikeOperatorNode"/> class with specified <see paramref="operator"/> and collection of child <see cref="ExpressionNode"/> objects.
		/// </summary>
		/// <param name="text">The LIKE string or NOT LIKE string.</param>
		/// <param name="subNodes">Children expression nodes</param>
		internal LikeOperatorNode(string text, IEnumerable<ExpressionNode> subNodes)
			: base(text.ToUpper(CultureInfo.InvariantCulture), subNodes, ExpressionOperatorType.Relational)
		{
		}

		#region protected methods
		/// <summary>
		/// Actual value of the expression <see cref="OperatorNode"/> object and all its child nodes represents.
		/// </summary>
		/// <param name="result">a <see cref="StringBuilder"/> object to store value.</param>
		protected override void GetExpression(StringBuilder result)
		{
			if (result == null)
			{
				throw new ArgumentNullException("result");
			}
			// Writes "value LIKE pattern", and an optional third child becomes the ESCAPE
			// character expression.
			Childs[0].GetExpression(IsNeedBrackets(Childs[0]), result);
			result.AppendFormat(" {0} ", Text);
			Childs[1].GetExpression(IsNeedBrackets(Childs[1]), result);

			// append escape clause if it exists
			if (Childs.Count == 3)
			{
				result.Append(" ESCAPE ");
				// The escape expression is written without brackets whatever its kind.
				Childs[2].GetExpression(false, result);
			}
		}
		#endregion
	}
}

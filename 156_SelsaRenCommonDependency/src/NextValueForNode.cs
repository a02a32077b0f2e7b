using System;
using System.Collections.Generic;
using System.Text;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Expression node for NEXT VALUE FOR function
	/// </summary>
	internal class NextValueForNode : BuildInFunctionNode
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NextValueForNode"/> class with specified function name and collection of child <see cref="ExpressionNode"/> objects.
		/// </summary>
		/// <param name="parameters">Parameters (arguments) of the function.</param>
		/// <param name="overClauseNode">Over clause node.</param>
		internal NextValueForNode(IEnumerable<ExpressionNode> parameters, OverClauseNode overClauseNode)
			: base("NEXT VALUE FOR", parameters, overClauseNode)
		{ }

		#region public method

		/// <summary>
		/// Verifies if this expression node equals to a given expression node.
		/// </summary>
		/// <param name="expressionNode">
		/// An expression node to compare to this instance.
		/// </param>
		/// <returns></returns>
		public override bool Equals(ExpressionNode expressionNode)
		{
			// Only another NEXT VALUE FOR node can be equal; the comparison of name, parameters
			// and over clause is left to the base function node.
			var nextValue = expressionNode as NextValueForNode;
			if (nextValue != null)
			{
				return base.Equals(nextValue);
			}
			return false;
		}
		#endregion

		#region protected methods

		/// <summary>
		/// Actual value of the expression <see cref="ExpressionNode"/> object and all it's child nodes represents.
		/// </summary>
		/// <param name="result">The result.</param>
		protected override void GetExpression(StringBuilder result)
		{
			if (result == null)
			{
				throw new ArgumentNullException("result");
			}

			// NEXT VALUE FOR takes its sequence name after a space and not inside brackets, unlike
			// ordinary function calls.
			result.Append(Text);
			result.Append(" ");
			GetParametersValue(result);
			if (OverClause != null)
			{
				result.Append(" ");
				OverClause.GetExpression(false, result);
			}
		}

		#endregion
	}
}

using System;
using System.Text;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Expression node for a PERCENTILE_CONT or PERCENTILE_DISC function
	/// </summary>
	internal class PercentileFunctionNode : FunctionNode
	{
		private readonly OrderByExpressionNode orderByExpressionNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="PercentileFunctionNode"/> class with specified function name and collection of child <see cref="ExpressionNode"/> objects.
		/// </summary>
		/// <param name="text">The percentile function.</param>
		/// <param name="parameter">The arguments of the percentile function.</param>
		internal PercentileFunctionNode(string text, ExpressionNode parameter, OrderByExpressionNode orderByExpressionNode, OverClauseNode overClauseNode)
			: base(text, new[] { parameter }, overClauseNode)
		{
			this.orderByExpressionNode = orderByExpressionNode;
		}

		#region public method

		/// <summary>
		/// Verifies if this expression node equals to a given expression node.
		/// </summary>
		/// <param name="expressionNode">
		/// an expression node to compare to this instance.
		/// </param>
		/// <returns></returns>
		public override bool Equals(ExpressionNode expressionNode)
		{
			// The WITHIN GROUP ordering is compared first, then the name, parameters and over
			// clause in the base node.
			var percentileFunction = expressionNode as PercentileFunctionNode;
			return percentileFunction != null
				&& orderByExpressionNode.Equals(percentileFunction.orderByExpressionNode)
				&& base.Equals(expressionNode);
		}
		#endregion
		#region protected methods

		/// <summary>
		/// Returns the expression.
		/// </summary>
		/// <param name="result">The result.</param>
		protected override void GetExpression(StringBuilder result)
		{
			if (result == null)
			{
				throw new ArgumentNullException("result");
			}

			result.Append(Text);
			result.Append(" (");
			GetParametersValue(result);
			// Produces "NAME (arg) WITHIN GROUP ( ORDER BY x ASC )" with an optional OVER clause
			// after it.
			result.Append(") WITHIN GROUP ( ORDER BY ");
			orderByExpressionNode.GetExpression(false, result);
			result.Append(" )");
			if (OverClause != null)
			{
				result.Append(" ");
				OverClause.GetExpression(false, result);
			}
		}
		#endregion

	}
}

using System;
using System.Globalization;
using System.Text;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Expression node for an Order by expression
	/// </summary>
	internal class OrderByExpressionNode : ExpressionNode
	{
		/// <summary>
		/// True writes ASC and false writes DESC; the direction is always written out, even for an
		/// ascending order.
		/// </summary>
		private readonly bool asc;
		private readonly ExpressionNode expression;

		/// <summary>
		/// Initializes a new instance of the <see cref="OrderByExpressionNode"/> class.
		/// </summary>
		/// <param name="expressionNode">The expression.</param>
		/// <param name="asc">if set to <c>true</c> [asc].</param>
		internal OrderByExpressionNode(ExpressionNode expressionNode, bool asc)
			: base(string.Empty, null)
		{
			expression = expressionNode;
			this.asc = asc;
		}

		#region public method

		/// <summary>
		/// Verifies if this expression node equals to a given expression node.
		/// </summary>
		/// <param name="expressionNode">an expression node to compare to this instance.</param>
		/// <returns></returns>
		public override bool Equals(ExpressionNode expressionNode)
		{
			// Both the direction and the ordered expression must match, and the expression field
			// must not be null.
			var orderNode = expressionNode as OrderByExpressionNode;
			return orderNode != null
				&& ((asc == orderNode.asc) && expression.Equals(orderNode.expression));
		}
		#endregion
		#region public methods
		/// <summary>
		/// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </returns>
		public override string ToString()
		{
			// Uses the expression's own ToString and not GetExpression, so the text can differ
			// from the generated SQL.
			return string.Format(CultureInfo.InvariantCulture, "{0} {1}", expression, asc ? "ASC" : "DESC");
		}
		#endregion
		#region protected methods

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
			expression.GetExpression(false, result);
			result.Append(asc ? " ASC" : " DESC");
		}
		#endregion
	}
}

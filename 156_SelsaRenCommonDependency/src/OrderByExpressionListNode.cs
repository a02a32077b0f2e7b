using System;
using System.Text;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Represents the list of the order by expression
	/// </summary>
	internal class OrderByExpressionListNode : ExpressionNode
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="OrderByExpressionListNode" /> class.
		/// </summary>
		internal OrderByExpressionListNode() : base(string.Empty, null) { }

		#region public method

		/// <summary>
		/// Verifies if this expression node equals to a given expression node.
		/// </summary>
		/// <param name="expressionNode">an expression node to compare to this instance.</param>
		/// <returns></returns>
		public override bool Equals(ExpressionNode expressionNode)
		{
			// Items are compared in order, because ORDER BY column order matters.
			var orderByExpressionList = expressionNode as OrderByExpressionListNode;
			if (orderByExpressionList != null && orderByExpressionList.Childs.Count == Childs.Count)
			{
				for (var i = 0; i < orderByExpressionList.Childs.Count; i++)
				{
					if (!orderByExpressionList.Childs[i].Equals(Childs[i]))
					{
						return false;
					}
				}
				return true;
			}
			return false;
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

			// Items are joined with ", " and none are added for an empty list.
			var firstItem = true;
			foreach (var exp in Childs)
			{
				if (firstItem)
				{
					firstItem = false;
				}
				else
				{
					result.Append(", ");
				}
				exp.GetExpression(false, result);
			}
		}
		#endregion
	}
}

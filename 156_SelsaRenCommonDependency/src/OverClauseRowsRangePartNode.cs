using System;
using System.Text;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Expression node for an OVER ROWS or RANGE clause
	/// </summary>
	internal class OverClauseRowsRangePartNode : ExpressionNode
	{
		/// <summary>
		/// Text holds ROWS or RANGE, and the single child is the frame, a bound or a BETWEEN pair.
		/// </summary>
		public OverClauseRowsRangePartNode(string text, ExpressionNode subNode)
			: base(text, new[] { subNode })
		{
		}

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
			OverClauseRowsRangePartNode rowsOrRangePart = expressionNode as OverClauseRowsRangePartNode;
			if (rowsOrRangePart != null)
			{
				// An ordinal comparison, so "rows" and "ROWS" count as different.
				if (!String.Equals(Text, rowsOrRangePart.Text, StringComparison.Ordinal))
				{
					return false;
				}
				if (!Childs[0].Equals(rowsOrRangePart.Childs[0]))
				{
					return false;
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

			result.Append(Text);
			result.Append(" ");
			Childs[0].GetExpression(false, result);
		}
		#endregion
	}
}

using System;
using System.Collections.Generic;
using System.Text;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Expression node for a window in an Over clause
	/// </summary>
	internal class WindowFrameNode : ExpressionNode
	{
		public WindowFrameNode(IEnumerable<ExpressionNode> subNodes)
			:base(string.Empty, subNodes)
		{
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
			if (expressionNode == null)
			{
				throw new ArgumentNullException("expressionNode");
			}

			var frameNode = expressionNode as WindowFrameNode;
			if (frameNode != null)
			{
				if (Childs.Count != frameNode.Childs.Count)
				{
					return false;
				}
				for (int i = 0; i < Childs.Count; i++)
				{
					if (!Childs[i].Equals(frameNode.Childs[i]))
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
			// One child gives a single start bound, and two give "BETWEEN a AND b". Any other
			// count writes nothing.
			switch (Childs.Count)
			{
				case 1:
					Childs[0].GetExpression(false, result);
					break;
				case 2:
					result.Append("BETWEEN ");
					Childs[0].GetExpression(false, result);
					result.Append(" AND ");
					Childs[1].GetExpression(false, result);
					break;
			}
		}
		#endregion
	}
}

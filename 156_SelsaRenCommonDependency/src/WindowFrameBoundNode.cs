using System;
using System.Text;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Expression node for a window frame bound in an Over clause
	/// </summary>
	internal class WindowFrameBoundNode : ExpressionNode
	{
		private readonly WindowFrameBoundType boundType;

		public WindowFrameBoundNode(WindowFrameBoundType windowFrameBoundType, ExpressionNode subNode)
			: base(string.Empty, null)
		{
			// A null child is skipped, since UNBOUNDED and CURRENT ROW bounds have no offset
			// expression.
			if (subNode!=null)
			{
				Childs.Add(subNode);
			}
			boundType = windowFrameBoundType;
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
			if (expressionNode == null)
			{
				throw new ArgumentNullException("expressionNode");
			}

			var boundNode = expressionNode as WindowFrameBoundNode;
			if (boundNode != null)
			{
				if (boundNode.boundType != boundType)
				{
					return false;
				}
				switch (boundType)
				{
					// Only bounds with an offset compare their children; other bound types are
					// equal by type alone.
					case WindowFrameBoundType.IntegerPreceding:
					case WindowFrameBoundType.IntegerFollowing:
						if (Childs.Count != boundNode.Childs.Count)
						{
							return false;
						}
						for (int i = 0; i < Childs.Count; i++)
						{
							// Each child of the other node is compared with the first child of
							// this node.
							if (!Childs[0].Equals(boundNode.Childs[i]))
							{
								return false;
							}
						}
						break;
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

			switch (boundType)
			{
				case WindowFrameBoundType.UnboundedPreceding:
					result.Append("UNBOUNDED PRECEDING");
					break;
				case WindowFrameBoundType.IntegerPreceding:
					Childs[0].GetExpression(false, result);
					result.Append(" PRECEDING");
					break;
				case WindowFrameBoundType.CurrentRow:
					result.Append("CURRENT ROW");
					break;
				case WindowFrameBoundType.UnboundedFollowing:
					result.Append("UNBOUNDED FOLLOWING");
					break;
				case WindowFrameBoundType.IntegerFollowing:
					Childs[0].GetExpression(false, result);
					result.Append(" FOLLOWING");
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
		#endregion
	}
}

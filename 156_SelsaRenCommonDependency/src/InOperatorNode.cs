using System;
using System.Collections.Generic;
using System.Text;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Expression node for IN operator
	/// </summary>
	public class InOperatorNode : OperatorNode
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="InOperatorNode"/> class with specified <see paramref="operator"/> and collection of child <see cref="ExpressionNode"/> objects.
		/// </summary>
		/// <param name="text">The IN string or NOT IN string.</param>
		/// <param name="subNodes">Children expression nodes</param>
		internal InOperatorNode(string text, IEnumerable<ExpressionNode> subNodes)
			: base(text.ToUpperInvariant(), subNodes, ExpressionOperatorType.Relational)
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
			// The first child is the tested value and must match by position; the remaining
			// children form the IN list and are matched regardless of order.
			bool result = false;
			InOperatorNode inOperator = expressionNode as InOperatorNode;
			if (inOperator != null && Childs.Count == inOperator.Childs.Count)
			{
				if (Text == inOperator.Text && Childs[0].Equals(inOperator.Childs[0]))
				{
					// One mark per list element of the other node, so a single element cannot
					// satisfy two elements of this node; index 0 stays unused.
					bool[] markArray = new bool[inOperator.Childs.Count];
					int i;
					//clear marks
					for (i = 0; i < markArray.Length; i++)
					{
						markArray[i] = false;
					}

					//compare elements
					for (i = 1; i < Childs.Count; i++)
					{
						bool foundContains = false;
						// Each element here must claim a distinct, not yet marked element of the
						// other node, which makes duplicates count: (1, 1) does not equal (1, 2).
						for (int j = 1; j < inOperator.Childs.Count; j++)
						{
							// if the element wasn't matched yet
							if ((!markArray[j] && inOperator.Childs[j].Equals(Childs[i])))
							{
								markArray[j] = true;
								foundContains = true;
								break;
							}
						}

						if (!foundContains)
						{
							return false;
						}
					}

					//check marks
					for (i = 1; i < markArray.Length; i++)
					{
						if (!markArray[i])
						{
							return false;
						}
					}
					result = true;
				}
			}
			return result;
		}
		#endregion

		#region protected methods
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

			// Produces "x IN (a, b)": the operator and the open bracket follow the first child,
			// and every later child is followed by ", ".
			for (int i = 0; i < Childs.Count; i++)
			{
				Childs[i].GetExpression(IsNeedBrackets(Childs[i]), result);

				if (i == 0) result.AppendFormat(" {0} (", Text); //in operator string is added only after first child.
				else result.Append(", ");
			}

			// Drops the ", " after the last list element. With only one child the last two
			// characters of " IN (" are removed instead, so at least one list element is expected.
			result.Remove(result.Length - 2, 2);

			result.Append(")");
		}
		#endregion

	}
}

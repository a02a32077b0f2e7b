using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Canonical function node, which is outer function of expression of form
	/// <para><c>{ fn &lt;canonical_function_name&gt; }</c></para>
	/// </summary>
	/// <remarks>
	/// The first childs index will be the function node and the others <see cref="ConstantNode"/>
	/// </remarks>
	public class CanonicalFunctionNode : FunctionNode
	{
		internal CanonicalFunctionNode(IEnumerable<ExpressionNode> parameters)
			: base("fn", parameters, null)
		{ }

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="expressionNode">The <see cref="ExpressionNode"/> to compare with the current object.</param>
		/// <returns>true if objects are equal; otherwise, false.</returns>
		public override bool Equals(ExpressionNode expressionNode)
		{
			if (expressionNode is CanonicalFunctionNode compareNode)
			{
				// The loop indexes the other node by this node's count, so nodes with differing
				// child counts are reported unequal first.
				if (compareNode.Childs.Count != Childs.Count)
				{
					return false;
				}
				bool isEqual = true;
				for (int i = 0; i < Childs.Count; i++)
				{
					if (!Childs[i].Equals(compareNode.Childs[i]))
					{
						isEqual = false;
						break;
					}
				}
				return isEqual;
			}
			return false;
		}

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

			Debug.Assert(Childs.Count > 0);
			// Childs[0] holds the name of the inner function and is written as its raw Value. The
			// remaining children are its arguments.
			if (Childs.Count < 1)
			{
				throw new InvalidArgumentException(Properties.Resources.CANONICALFUNCTIONPARAMETERS);
			}
			result.Append("{ ");
			result.Append(Text);
			result.Append(" ");

			// First node must be function node.
			result.Append(Childs[0].Value);

			// Handling parameters; if zero simulate no parameters function call
			if (Childs.Count == 1)
			{
				result.Append("() }");
			}
			else
			{
				result.Append("(");
				for (int i = 1; i < Childs.Count; i++)
				{
					Childs[i].GetExpression(false, result);
					if (i < Childs.Count - 1)
					{
						result.Append(", ");
					}
				}
				// This branch closes with ")}" while the no-argument branch closes with "() }", so
				// the spacing differs between the two.
				result.Append(")}");
			}
		}
	}
}

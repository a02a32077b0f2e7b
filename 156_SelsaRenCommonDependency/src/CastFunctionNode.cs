using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Cast function node, which consists of exactly two children, 
	/// first, expression to be converted with the second one, the new data type
	/// </summary>
	public class CastFunctionNode : FunctionNode
	{
		internal CastFunctionNode(IEnumerable<ExpressionNode> parameters)
			: base("CAST", parameters, null)
		{
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="expressionNode">The <see cref="ExpressionNode"/> to compare with the current object.</param>
		/// <returns>true if objects are equal; otherwise, false.</returns>
		public override bool Equals(ExpressionNode expressionNode)
		{
			if (expressionNode is CastFunctionNode compareNode)
			{
				// Cast has always two members
				Debug.Assert(Childs.Count == 2);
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

			result.Append(Text);
			result.Append("(");
			// The "CAST(" prefix is already appended when this throws, so the builder is left
			// holding partial text.
			if (Childs.Count != 2)
			{
				throw new InvalidArgumentException(Properties.Resources.CASTFUNCTIONPARAMS);
			}
			Childs[0].GetExpression(false, result);
			result.Append(" AS ");
			Childs[1].GetExpression(false, result);
			result.Append(")");
		}
	}
}

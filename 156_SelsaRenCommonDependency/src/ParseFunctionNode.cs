using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Dependency.Properties;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Expression node for Parse fascade function
	/// </summary>
	internal class ParseFunctionNode : FunctionNode
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ParseFunctionNode"/> class with specified function name and collection of child <see cref="ExpressionNode"/> objects.
		/// </summary>
		/// <param name="functionName">Name of the parse function.</param>
		/// <param name="parameters">Parameters (arguments) of the function.</param>
		internal ParseFunctionNode(string functionName, IEnumerable<ExpressionNode> parameters)
			: base(functionName, parameters, null)
		{
		}

		#region public method

		/// <summary>
		/// Verifies if this expression node equals to a given expression node.
		/// </summary>
		/// <param name="expressionNode">
		/// AN expression node to compare to this instance.
		/// </param>
		/// <returns></returns>
		public override bool Equals(ExpressionNode expressionNode)
		{
			// The function name is not compared, so PARSE and other parse functions with equal
			// arguments count as equal.
			ParseFunctionNode parseFunction = expressionNode as ParseFunctionNode;
			if (parseFunction != null && Childs.Count == parseFunction.Childs.Count)
			{
				bool result = true;

				for (int i = 0; i < Childs.Count; i++)
				{
					if (!Childs[i].Equals(parseFunction.Childs[i]))
					{
						result = false;
						break;
					}
				}
				return result;
			}
			return false;//different node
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
			result.Append(Text);
			result.Append("(");
			// The valid forms are "f(value AS type)" and "f(value AS type USING culture)". Text
			// has already been appended before this check throws.
			if (Childs.Count != 2 && Childs.Count != 3)
			{
				throw new InvalidArgumentException(Resources.PARSEFUNCTIONPARAMS);
			}
			Childs[0].GetExpression(false, result);
			result.Append(" AS ");
			Childs[1].GetExpression(false, result);
			if (Childs.Count > 2)
			{
				result.Append(" USING ");
				Childs[2].GetExpression(false, result);
			}
			result.Append(")");
		}
		#endregion
	}
}

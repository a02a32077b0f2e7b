using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Function node which has name and paramaters and has been treated as build-in function by parser
	/// </summary>
	public class BuildInFunctionNode : FunctionNode
	{
		internal BuildInFunctionNode(string text, IEnumerable<ExpressionNode> parameters)
			: this(text, parameters, null)
		{ }

		internal BuildInFunctionNode(string text, IEnumerable<ExpressionNode> parameters, OverClauseNode overClause)
			: base(text.ToUpper(System.Globalization.CultureInfo.InvariantCulture), parameters, overClause)
		{ }

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="expressionNode">The <see cref="ExpressionNode"/> to compare with the current object.</param>
		/// <returns>true if objects are equal; otherwise, false.</returns>
		public override bool Equals(ExpressionNode expressionNode)
		{
			// The text was upper-cased in the constructor, so the ordinal comparison is in effect
			// case-insensitive for names.
			if (expressionNode is BuildInFunctionNode compareNode && string.Equals(Text, compareNode.Text, StringComparison.Ordinal))
			{
				if (Childs.Count != compareNode.Childs.Count)
				{
					return false;
				}

				for (int i = 0; i < Math.Min(Childs.Count, compareNode.Childs.Count); i++)
				{
					if (!Childs[i].Equals(compareNode.Childs[i]))
					{
						return false;
					}
				}

				// Two nodes are equal only if both lack an OVER clause or both clauses compare
				// equal.
				if (OverClause != null)
				{
					if (!OverClause.Equals(compareNode.OverClause))
					{
						return false;
					}
				}
				else if (compareNode.OverClause != null)
				{
					return false;
				}

				return true;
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
			GetParametersValue(result);
			result.Append(")");

			// The OVER clause follows the closing parenthesis, separated by one space.
			if (OverClause != null)
			{
				result.Append(" ");
				OverClause.GetExpression(false, result);
			}
		}
	}
}

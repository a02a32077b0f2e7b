using System;
using System.Text;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Parameter in function call
	/// </summary>
	public class ExpressionParameterNode : ExpressionNode
	{
		internal ExpressionParameterNode(string text, ExpressionNode expression)
			:
				base(text, expression == null ? new ExpressionNode[0] : new ExpressionNode[] { expression })
		{
		}

		/// <summary>
		/// Returns full string of all expressions(connect with spaces)
		/// Whitespaces and brackets are included
		/// </summary>
		public override string Value
		{
			get
			{
				StringBuilder result = new StringBuilder();
				foreach (ExpressionNode node in Childs)
				{
					result.Append(node.Value);
				}
				return result.ToString();
			}
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="expressionNode">The <see cref="ExpressionNode"/> to compare with the current object.</param>
		/// <returns>true if objects are equal; otherwise, false.</returns>
		public override bool Equals(ExpressionNode expressionNode)
		{
			if (expressionNode is ExpressionParameterNode compareNode)
			{
				// The parameter keyword is compared without regard to case, while children are
				// compared by their own rules.
				if (!string.Equals(Text, compareNode.Text, StringComparison.OrdinalIgnoreCase))
				{
					return false;
				}
				if (Childs.Count != compareNode.Childs.Count)
				{
					return false;
				}

				for (int i = 0; i < Childs.Count; i++)
				{
					if (!Childs[i].Equals(compareNode.Childs[i]))
					{
						return false;
					}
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

			bool appendedToken = false;
			if (!string.IsNullOrEmpty(Text))
			{
				result.Append(Text);
				appendedToken = true;
			}

			foreach (ExpressionNode node in Childs)
			{
				// A single space separates the keyword from the first child only. Further children
				// are appended with no separator.
				if (appendedToken)
				{
					result.Append(" ");
					appendedToken = false;
				}
				node.GetExpression(false, result);
			}
		}
	}
}

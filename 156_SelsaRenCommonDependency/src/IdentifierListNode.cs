using System;
using System.Text;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// List of identifiers (column names) in required order.
	/// </summary>
	public class IdentifierListNode : ExpressionNode
	{
		internal IdentifierListNode()
			: base(string.Empty, null)
		{
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="expressionNode">The <see cref="ExpressionNode"/> to compare with the current object.</param>
		/// <returns>true if objects are equal; otherwise, false.</returns>
		public override bool Equals(ExpressionNode expressionNode)
		{
			if (expressionNode is IdentifierListNode compareNode)
			{
				if (compareNode.Childs.Count == Childs.Count)
				{
					for (int i = 0; i < compareNode.Childs.Count; i++)
					{
						if (!compareNode.Childs[i].Equals(Childs[i]))
						{
							return false;
						}
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// returns a valid Transact-SQL statement string 
		/// including the comma delimited expression list.
		/// </summary>
		/// <param name="result">StringBuilder out parameter.</param>
		/// <exception cref="System.ArgumentNullException">result is null.</exception>
		protected override void GetExpression(StringBuilder result)
		{
			if (result == null)
			{
				throw new ArgumentNullException("result");
			}

			bool first = true;
			// The list is always enclosed in brackets, so an empty list writes "()".
			result.Append('(');
			// Every child must be an IdentifierNode, or the foreach cast throws
			// InvalidCastException.
			foreach (IdentifierNode identifierNode in Childs)
			{
				if (!first)
				{
					result.Append(", ");
				}
				else
				{
					first = false;
				}
				identifierNode.GetExpression(false, result);
			}
			result.Append(')');
		}
	}
}

using System;
using System.Text;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Expression node for variable
	/// </summary>
	public class VariableNode : IdentifierNode
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="VariableNode"/> class with specified text value.
		/// </summary>
		/// <param name="text">The text.</param>
		internal VariableNode(string text)
			:base(text)
		{
			// With a case-insensitive comparer the name is stored in lower case, so generated text
			// and Text are normalized.
			if (ObjectReference.IdComparer.CaseInsensitive)
			{
				Text = Text.ToLowerInvariant();
			}
		}
		#region public methods

		/// <summary>
		/// <see cref="ExpressionNode.Equals(ExpressionNode)"/>
		/// </summary>
		/// <param name="expressionNode">a <see cref="ExpressionNode"/> object to compare to this object.</param>
		/// <returns>True if the given expressionNode equals to this expressionNode. False otherwise.</returns>
		public override bool Equals(ExpressionNode expressionNode)
		{
			if (expressionNode == null)
			{
				throw new ArgumentNullException("expressionNode");
			}

			VariableNode variable = expressionNode as VariableNode;

			// Uses the shared identifier comparer, so case sensitivity follows the current
			// comparer setting.
			if (variable != null && ObjectReference.IdComparer.CompareString(variable.Text, this.Text))
			{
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
		}
		#endregion

	}
}

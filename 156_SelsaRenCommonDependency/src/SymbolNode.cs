using System;
using System.Text;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Expression node for symbol (+ - * etc.)
	/// </summary>
	public class SymbolNode : ExpressionNode
	{
		protected ObjectRef objRef;

		/// <summary>
		/// Initializes a new instance of the <see cref="SymbolNode"/> class with specified text value.
		/// </summary>
		/// <param name="text">The text.</param>
		internal SymbolNode(string text)
			: base(text, null)
		{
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
			SymbolNode symbolExpression = expressionNode as SymbolNode;
			// Ordinary string equality, which is case-sensitive and culture-independent.
			if (symbolExpression != null && Text.Equals(symbolExpression.Text))
			{
				return true;
			}
			return false;
		}
		#endregion
		#region protected methods
		/// <summary>
		/// Actual value of the expression <see cref="SymbolNode"/> object and all it's child nodes represents.
		/// </summary>
		/// <param name="result">The result.</param>
		protected override void GetExpression(System.Text.StringBuilder result)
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

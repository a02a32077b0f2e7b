using System.Collections.Generic;
using System.Text;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Build-in date function node (YEAR, HOUR, SECOND etc.).
	/// The first child is the date part.
	/// </summary>
	/// <remarks>similar (datefunctions DATEPART (date_part, date) CAN CONSIST OVERCLAUSE</remarks>
	internal class DateTimeFunctionNode : BuildInFunctionNode
	{
		// (' Month ', T.a ) 
		// crate date function caller like "DateDiff(month, T.a)"
		internal DateTimeFunctionNode(string text, IEnumerable<ExpressionNode> parameters, OverClauseNode overClauseNode)
			: base(text.ToUpperInvariant(), parameters, overClauseNode)
		{ }

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="expressionNode">The <see cref="ExpressionNode"/> to compare with the current object.</param>
		/// <returns>true if objects are equal; otherwise, false.</returns>
		public override bool Equals(ExpressionNode expressionNode)
		{
			return expressionNode is DateTimeFunctionNode && base.Equals(expressionNode);
		}

		/// <summary>
		/// Gets the expression.
		/// </summary>
		/// <param name="result">The result.</param>
		protected override void GetExpression(StringBuilder result)
		{
			result.Append(Text);
			result.Append("(");
			if (Childs != null)
			{
				bool containData = false;
				bool first = true;
				foreach (ExpressionNode node in Childs)
				{
					if (first)
					{	// first Child will be date Part
						first = false;
						string value = node.Value;
						// The first child is the date part, written unquoted, so 'month' becomes
						// month.
						ObjectRef.UnqouteString(ref value);
						result.Append(value);
					}
					else
					{
						node.GetExpression(false, result);
					}
					result.Append(", ");							
					containData = true;
				}
				if (containData)
				{
					// Drops the trailing ", " left after the last argument.
					result.Remove(result.Length - 2, 2);
				}
			}
			result.Append(")");
		}
	}
}

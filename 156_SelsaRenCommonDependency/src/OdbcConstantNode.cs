using System;
using System.Text;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Expression node for ODBC constant
	/// </summary>
	public class OdbcConstantNode : ExpressionNode
	{
		//for details see https://msdn.microsoft.com/en-us/library/bb630289.aspx
		private readonly OdbcConstantType m_type;

		/// <summary>
		/// Initializes a new instance of the <see cref="OdbcConstantNode"/> class with specified text value and type.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="type">The type.</param>
		internal OdbcConstantNode(string text, OdbcConstantType type)
			: base(text, null)
		{
			// The type decides which ODBC escape keyword is written, so two constants with the
			// same text but different types are not equal.
			m_type = type;
		}

		/// <summary>
		/// Gets the type.
		/// </summary>
		/// <value>The type.</value>
		public OdbcConstantType OdbcConstantType
		{
			get { return m_type; }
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
			OdbcConstantNode odbcNode = expressionNode as OdbcConstantNode;
			if (odbcNode != null && odbcNode.OdbcConstantType == OdbcConstantType && odbcNode.Text == Text)
			{
				return true;
			}

			return false;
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
			result.Append("{");
			switch (OdbcConstantType)
			{
				// Builds text such as "{ d '2001-01-01'}"; an unlisted type writes only the braces
				// around the text.
				case OdbcConstantType.Guid:
					result.Append(" guid ");
					break;
				case OdbcConstantType.Date:
					result.Append(" d ");
					break;
				case OdbcConstantType.Time:
					result.Append(" t ");
					break;
				case OdbcConstantType.Timestamp:
					result.Append(" ts ");
					break;
			}

			result.Append(Text);
			result.Append("}");
		}
		#endregion
	}
}

using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using SelsaRen.Common.Dependency.Properties;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Expression node for operator.
	/// </summary>
	public class OperatorNode : ExpressionNode
	{
		private readonly ExpressionOperatorType operatorType;


		/// <summary>
		/// Initializes a new instance of the <see cref="OperatorNode"/> class with specified text value and collection of child <see cref="ExpressionNode"/> objects.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="subNodes">Children expression nodes</param>
		/// <param name="operatorType">Type of the operator.</param>
		internal OperatorNode(string text, IEnumerable<ExpressionNode> subNodes, ExpressionOperatorType operatorType)
			: base(text, subNodes)
		{
			this.operatorType = operatorType;

			// Only logical operator text is upper-cased here, because GetPriority matches it
			// against "NOT", "AND" and "OR".
			if (operatorType == ExpressionOperatorType.Logical)
			{
				Text = text.ToUpper(CultureInfo.InvariantCulture);
			}
		}

		#region public properties

		/// <summary>
		/// Gets the type of the operator.
		/// </summary>
		/// <value>The type of the operator.</value>
		public ExpressionOperatorType OperatorType
		{
			get { return operatorType; }
		}

		#endregion

		#region public methods

		/// <summary>
		/// Verifies if this expression node equals to a given expression node.
		/// </summary>
		/// <param name="expressionNode">
		/// an expression node to compare to this instance.
		/// </param>
		/// <returns></returns>
		public override bool Equals(ExpressionNode expressionNode)
		{
			OperatorNode op = expressionNode as OperatorNode;
			// Children are compared by position, so "a = b" is not equal to "b = a".
			if (op != null && op.OperatorType == OperatorType && op.Text == Text && Childs.Count == op.Childs.Count)
			{
				bool result = true;
				for (int i = 0; i < Childs.Count; i++)
				{
					if (!Childs[i].Equals(op.Childs[i]))//different child nodes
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
		/// Actual value of the expression <see cref="OperatorNode"/> object and all its child nodes represents.
		/// </summary>
		/// <param name="result">a <see cref="StringBuilder"/> object to store value.</param>
		protected override void GetExpression(System.Text.StringBuilder result)
		{
			if (result == null)
			{
				throw new ArgumentNullException("result");
			}
			// Two children give an infix operator and one child a prefix operator; any other count
			// throws.
			if (Childs.Count == 2)
			{
				Childs[0].GetExpression(IsNeedBrackets(Childs[0]), result);
				result.AppendFormat(" {0} ", Text);
				Childs[1].GetExpression(IsNeedBrackets(Childs[1]), result);
			}
			else if (Childs.Count == 1)
			{
				result.AppendFormat("{0} ", Text);
				Childs[0].GetExpression(IsNeedBrackets(Childs[0]), result);
			}
			else
			{
				throw new InvalidOperationException(Resources.OPERATORUNKNOWTYPE);
			}

		}

		/// <summary>
		/// Returns true when operator has less priority then its child operator (for which <see cref="ExpressionNode"/> has specified) in order to put brackets while building actual expression.
		/// </summary>
		/// <param name="subOperator">Child operator node for which check if brackets are needed.</param>
		/// <returns>True when the brackets are needed, false otherwise.</returns>
		protected bool IsNeedBrackets(ExpressionNode subOperator)
		{
			// Brackets are added only when the child is an operator with a lower priority, meaning
			// a larger number, than this one. Under "*", "a + b" becomes "(a + b)", while the same
			// priority gets no brackets.
			OperatorNode subExpOperator = subOperator as OperatorNode;

			return subExpOperator != null && GetPriority() < subExpOperator.GetPriority();
		}
		#endregion

		#region private methods

		/// <summary>
		/// Gets the priority of the operator. 0 is the highest. When two operators are in an expression, the higher priority one evaluates first.
		/// </summary>
		/// <returns></returns>
		private byte GetPriority()
		{
			// A smaller number binds more tightly. Logical operators are ranked by their text, and
			// unknown logical text throws.
			switch (operatorType)
			{
				case ExpressionOperatorType.Unary:
					return 0;
				case ExpressionOperatorType.Multiplication:
					return 1;
				case ExpressionOperatorType.Addition:
					return 2;
				case ExpressionOperatorType.Bitwise:
					return 3;
				case ExpressionOperatorType.Relational:
					return 4;
				case ExpressionOperatorType.Logical:
					switch (Text.Trim())
					{
						case "NOT":
							return 5;
						case "AND":
							return 6;
						case "OR":
							return 7;
					}
					break;
			}
			throw new InvalidOperationException(Resources.OPERATORPRIORITY, Text);
		}

		#endregion
	}
}

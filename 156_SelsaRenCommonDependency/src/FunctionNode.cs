using System;
using System.Collections.Generic;
using System.Text;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Function node which has name and paramaters 
	/// e.g. aa(bb(b,c),di(x)+1) will have childs
	/// aa, bb(b,c), di(x)+1 paramaters will be parameter nodes
	/// </summary>
	/// <remarks>Consist of Function name with boolean OverClauseParameter</remarks>
	public class FunctionNode : IdentifierNode
	{
		internal FunctionNode(string text, IEnumerable<ExpressionNode> parameters, OverClauseNode overClauseNode) 
			: 
				base(text, parameters)
		{
			OverClause = overClauseNode;
		}

		/// <summary>
		/// Returns ColumnName.
		/// </summary>
		public override string ColumnName
		{
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Returns ObjectName.
		/// </summary>
		public override string ObjectName
		{
			get
			{
				return ObjectReference.ObjectName;
			}
		}

		/// <summary>
		/// Over clause or null (if exist).
		/// </summary>
		/// <remarks>
		/// MSDN Description (OverClause):
		/// http://msdn.microsoft.com/library/en-us/tsqlref/ts_oa-oz_57mz.asp?frame=true
		/// </remarks>
		internal OverClauseNode OverClause
		{
			get;
		}

		/// <summary>
		/// Returns SchemaName.
		/// </summary>
		public override string SchemaName
		{
			get
			{
				return ObjectReference.SchemaName;
			}
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="expressionNode">The <see cref="ExpressionNode"/> to compare with the current object.</param>
		/// <returns>true if objects are equal; otherwise, false.</returns>
		public override bool Equals(ExpressionNode expressionNode)
		{
			// The base check compares only the object reference built from the name, so parameters
			// are compared below.
			if (expressionNode is FunctionNode compareNode && base.Equals(expressionNode))
			{
				FunctionNode dateFunctionNode = compareNode;
				bool isEqual = Childs.Count == dateFunctionNode.Childs.Count;
				// Both nodes must have the same parameter count before their parameters are
				// compared one by one.
				for (int i = 0; isEqual && i < Childs.Count; i++)
				{
					if (!Childs[i].Equals(dateFunctionNode.Childs[i]))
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
			// add a name of called function
			result.Append(ObjectReference);
			// add functions parameters
			result.Append(" (");
			GetParametersValue(result);
			result.Append(")");

			if (OverClause != null)
			{
				result.Append(" ");
				OverClause.GetExpression(false, result);
			}
		}

		/// <summary>
		/// Gets the parameters value.
		/// </summary>
		/// <param name="result">The result.</param>
		protected void GetParametersValue(StringBuilder result)
		{
			if (result == null)
			{
				throw new ArgumentNullException("result");
			}
			if (Childs != null)
			{
				bool containData = false;

				foreach (ExpressionNode node in Childs)
				{
					node.GetExpression(false, result);
					result.Append(", ");
					containData = true;
				}
				if (containData)
				{
					// Drops the trailing ", " after the last parameter. With no parameters nothing
					// is written.
					result.Remove(result.Length - 2, 2);
				}
			}
		}
	}
}

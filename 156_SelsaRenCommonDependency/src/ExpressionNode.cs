using System;
using System.Collections.Generic;
using System.Text;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Base class for all nodes in expression tree
	/// </summary>
	public abstract class ExpressionNode
	{
		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="expressionNode">The <see cref="ExpressionNode"/> to compare with the current object.</param>
		/// <returns>true if objects are equal; otherwise, false.</returns>
		public abstract bool Equals(ExpressionNode expressionNode);

		#region fields

		/// <summary>
		/// field which contain value of this node 
		/// according with SQL language this value can be 
		/// expression, object name or something else
		/// </summary>
		private string m_text = string.Empty;

		/// <summary>
		/// list of subexpressions, depended on rule
		/// this value can be list of expressions etc
		/// </summary>
		private readonly List<ExpressionNode> m_childs;

		#endregion

		#region constructors

		/// <summary>
		/// Create object which contain "text" and list of subexpressions
		/// </summary>
		/// <param name="text">expression value</param>
		/// <param name="subNodes">list of subexpressions</param>
		internal ExpressionNode(string text, IEnumerable<ExpressionNode> subNodes)
		{
			// Text is assigned before the children are copied, so subclass constructors can
			// overwrite it afterwards.
			Text = text;
			if (subNodes != null)
			{
				// The children are copied into a new list, and later changes to the caller's
				// sequence do not affect this node. The list itself is still mutable through
				// Childs.
				m_childs = new List<ExpressionNode>(subNodes);
			}
			else
			{
				m_childs = new List<ExpressionNode>();
			}
		}

		#endregion

		#region properties

		/// <summary>
		/// list of subexpressions, depended on rule
		/// this value can be list of expressions etc
		/// </summary>
		public List<ExpressionNode> Childs
		{
			get { return m_childs; }
		}

		/// <summary>
		/// expression represented value of all tree nodes
		/// according with language
		/// </summary>
		public string Expression
		{
			get
			{
				// Builds the SQL text from scratch on every access. The top-level node is never
				// wrapped in brackets.
				StringBuilder result = new StringBuilder();
				GetExpression(false, result);

				return result.ToString();
			}
		}

		/// <summary>
		/// Gets the text.
		/// </summary>
		/// <value>The text.</value>
		protected internal string Text
		{
			get { return m_text;}
			set { m_text = value; }
		}

		/// <summary>
		/// this property can contain value for nodes
		///  instead of text ,depended on rule
		/// </summary>
		public virtual string Value
		{
			get => Text;
		}

		#endregion

		#region protected methods

		/// <summary>
		/// Get the node expresions
		/// fill result variable
		/// </summary>
		/// <param name="result">result to be filled</param>
		/// <exception cref="System.ArgumentNullException">result is null</exception>
		protected virtual void GetExpression(StringBuilder result)
		{
			if (result == null)
			{
				throw new ArgumentNullException("result");
			}
			result.Append(m_text);
		}

		/// <summary>
		/// Get the node expresions and enclose them with brackets if needed
		/// fill result variable
		/// </summary>
		/// <param name="enclose">flag which define if brackets will be used</param>
		/// <param name="result">result to be filled</param>
		/// <exception cref="System.ArgumentNullException">result is null</exception>
		internal void GetExpression(bool enclose, StringBuilder result)
		{
			// Brackets are added around the whole node text only when the caller asks for them.
			// Subclasses decide this for each child.
			if (enclose)
			{
				result.Append('(');
			}

			GetExpression(result);

			if (enclose)
			{
				result.Append(')');
			}
		}

		#endregion
	}
}
